/*
 * Runs the built game as a separate process for each scenario, types input lines into it and
 * asserts on the screens it prints. Show prints one screen after the first frame and one after
 * each input line, so screens[0] is the opening screen and screens[n] follows the nth line. Sounds
 * and logs printed during a line's frames come first in that line's screen, ahead of the object
 * list. StartTest leaves a process in Testing mode with its output read up to the target line, so
 * a scenario continuing it counts screens from the rest of that screen.
 */
using System.Diagnostics;
using Xunit;

// Plays the game from its start as a player would: typed lines in, what it shows and plays out.
public class GameTests
{
    /// <summary>
    /// The key that walks from the origin straight toward each sound object, given that each one
    /// sits four units away along a single axis.
    /// </summary>
    private static readonly Dictionary<string, string> walkTo = new() { ["Bell"] = "W", ["Drum"] = "D", ["Dog"] = "S", ["Phone"] = "A" };

    /// <summary>
    /// Starts Game.dll from the test assembly's folder through dotnet, with input and output
    /// redirected so the test can type and read.
    /// </summary>
    private static Process Launch() => Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true });

    // The first screen, then one a line.
    private static string[] Play(string input, Process game = null)
    {
        // A game passed in has already been driven by StartTest; its screens[0] is then the unread
        // rest of the screen holding the target line.
        game ??= Launch();
        game.StandardInput.Write(input);
        // Closing input ends the game's read loop, so ReadToEnd returns once the game has run
        // every line or quit.
        game.StandardInput.Close();
        // Each screen ends with a blank line, so splitting at double newlines gives one entry per
        // screen, and RemoveEmptyEntries drops the empty tail.
        return game.StandardOutput.ReadToEnd().Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
    }

    // Starts a test; returns its target and another sound object, north or south.
    private static (Process game, string target, string other) StartTest()
    {
        Process game = Launch();
        // The tests expect Start to leave the menu and Mode to enter Testing, which announces a
        // target.
        game.StandardInput.WriteLine("click Start\nclick Mode");
        string line;
        // If the announcement never comes, ReadLine reaches the end and returns null, and
        // StartsWith throws.
        while (!(line = game.StandardOutput.ReadLine()).StartsWith("Target object for testing: "))
        {
        }
        // 27 is the length of "Target object for testing: ", so only the object's name is left.
        string target = line.Substring(27);
        // The other object is never the target: it is Bell, or Dog when Bell is the target, so it
        // always lies on the north–south line.
        return (game, target, target == "Bell" ? "Dog" : "Bell");
    }

    [Fact]
    public void StartMenuHoldsPlayUntilStartAndExitQuits()
    {
        // The menu holds play, so W*10 before Start leaves the player at the origin; after Start
        // the same ten frames move it 1.4, which is 0.14 per frame.
        string[] screens = Play("W*10\nclick Start\nW*10\n");
        Assert.Contains("[Start]", screens[1]);
        Assert.Contains("Player at (0, 0, 0) facing (0, 0, 1)\n", screens[1]);
        Assert.Contains("Player at (0, 0, 1.4) facing (0, 0, 1) IsWalking", screens[3]);
        // Exit quits during its own frame, so only the opening screen prints and the W line is
        // never read.
        Assert.Single(Play("click Exit\nW*10\n"));
    }

    [Fact]
    public void WalkingMovesTurnsIsBlockedAndShowsTheWalkingFlag()
    {
        // Forty frames of W would cover 5.6, but the player stops at 2.66, short of the Bell's box
        // at z 3.5. The empty line runs one frame with no key held, which clears IsWalking. D*5
        // moves 5 × 0.14 = 0.7 east while the facing turns only partway.
        string[] screens = Play("click Start\nW*40\n\nD*5\n");
        Assert.Contains("Player at (0, 0, 2.66) facing (0, 0, 1) IsWalking", screens[2]);
        Assert.Contains("Player at (0, 0, 2.66) facing (0, 0, 1)\n", screens[3]);
        Assert.Contains("Player at (0.7, 0, 2.66) facing (0.87, 0, 0.49) IsWalking", screens[4]);
    }

    [Fact]
    public void FacingASoundObjectWithinReachPromptsToInteract()
    {
        // W*5 brings the player to z 0.7, facing the Bell; ten frames of D turn it away, so the
        // prompt goes.
        string[] screens = Play("click Start\nW*5\nD*10\n");
        Assert.DoesNotContain("Press E", screens[1]);
        Assert.Contains("InteractionSubtitle: Press E to interact", screens[2]);
        Assert.DoesNotContain("Press E", screens[3]);
    }

    [Fact]
    public void EPlaysTheFacedObjectsSound()
    {
        // E at the origin plays nothing; after W*20 brings the player near the Bell, the same key
        // plays the Bell's clip.
        string[] screens = Play("click Start\nE\nW*20\nE\n");
        Assert.DoesNotContain("♪", screens[2]);
        Assert.Contains("♪ Bell\nPlaying sound for: Bell", screens[4]);
    }

    [Fact]
    public void TestingFindsTheTargetCountingMistakes()
    {
        (Process game, string target, string other) = StartTest();
        // A line of just *100 holds no key for 100 frames, long enough for the target's sound to
        // play. The player then presses E at the wrong object, walks back past the origin to the
        // target and presses E again, so exactly one mistake is counted.
        string[] screens = Play($"*100\n{walkTo[other]}*20\nE\n{walkTo[other == "Bell" ? "Dog" : "Bell"]}*20\n{walkTo[target]}*20\nE\nclick Exploration\n", game);
        Assert.Contains("♪ FindTheObject", screens[0]);
        Assert.Contains("FeedbackSubtitle: Find the object that sounds like...\nModeText: Mode: Testing\nTimerText: Time: ", screens[0]);
        Assert.StartsWith($"♪ {target}\n", screens[1]);
        Assert.Contains("♪ Wrong", screens[3]);
        Assert.Contains("FeedbackSubtitle: That's not the right object. Keep looking!", screens[3]);
        Assert.StartsWith("♪ Correct", screens[6]);
        Assert.Contains("CongratulationMessage: Congratulations! / You completed the test in ", screens[6]);
        Assert.Contains("MistakesText: Mistakes: 1", screens[6]);
        Assert.Contains("ModeText: Mode: Exploration", screens[7]);
    }

    [Fact]
    public void TheTryAfterTenMistakesFailsTheTestAndTryAgainStartsAnother()
    {
        (Process game, string target, string other) = StartTest();
        // After ten Wrong answers, the eleventh press ends the test instead of sounding Wrong;
        // screens[12] is that press's screen.
        string[] screens = Play($"{walkTo[other]}*20\n" + string.Concat(Enumerable.Repeat("E\n", 11)) + "click TryAgain\n", game);
        Assert.Equal(10, screens.Count(screen => screen.Contains("♪ Wrong")));
        Assert.Contains("CongratulationMessage: You made 10 mistakes / Try again!", screens[12]);
        Assert.Contains("♪ FindTheObject", screens[13]);
        Assert.Contains("ModeText: Mode: Testing", screens[13]);
    }

    [Fact]
    public void EscapePausesAndResumesAndQuitExits()
    {
        // While paused, W*5 leaves the player at the origin; after resuming, W*5 moves it 0.7.
        // Quit prints its message and no screen follows, so screens[9] is that line alone and the
        // last W is never read.
        string[] screens = Play("click Start\nEscape\nW*5\nEscape\nW*5\nEscape\nclick Resume\nEscape\nclick Quit\nW\n");
        Assert.Contains("[Resume]\n[Restart]\n[Quit]", screens[2]);
        Assert.DoesNotContain("ModeText", screens[2]);
        Assert.Contains("Player at (0, 0, 0)", screens[3]);
        Assert.Contains("Player at (0, 0, 0.7)", screens[5]);
        Assert.DoesNotContain("[Resume]", screens[7]);
        Assert.Equal("Game is exiting...\n", screens[9]);
    }

    [Fact]
    public void ResumeInTestingBringsTheScorePanelBack()
    {
        // The first Escape pauses and hides the score panel with its timer; the second resumes and
        // has to bring it back.
        string[] screens = Play("Escape\nEscape\n", StartTest().game);
        Assert.DoesNotContain("TimerText", screens[1]);
        Assert.Contains("TimerText", screens[2]);
    }

    [Fact]
    public void RestartReloadsTheSceneAndEscapeThenPauses()
    {
        // After Restart the scene is composed afresh, so the player is back at the origin with no
        // duplicate warning, and a single Escape pauses the new scene.
        string[] screens = Play("click Start\nW*5\nEscape\nclick Restart\nEscape\n");
        Assert.Contains("Player at (0, 0, 0) facing (0, 0, 1)\n", screens[4]);
        Assert.DoesNotContain("more than one player", screens[4]);
        Assert.Contains("[Resume]", screens[5]);
    }

    [Fact]
    public void TheCameraButtonTriggersChangeAndSwapsCameras()
    {
        // The first click shows Camera_2 and sets Change on the switcher's Animator; the second
        // shows Camera_1 alone again.
        string[] screens = Play("click Camera\nclick Camera\n");
        Assert.Contains("\nCamera_2\nCameraSwitcher at (0, 0, 0) facing (0, 0, 1) Change\n", screens[1]);
        Assert.Contains("\nCamera_1\n", screens[2]);
        Assert.DoesNotContain("Camera_2", screens[2]);
    }

    [Fact]
    public void TheStartButtonShowsItsImage()
    {
        // Even empty input yields the opening screen, which is drawn before any line is read.
        Assert.Contains("[Start] PlayIcon", Play("")[0]);
    }

    [Fact]
    public void AFromTheCameraPlaysOrSaysWhatItMeets()
    {
        // Holding A and D together gives Move an x of 1 - 1 = 0, so those frames cast with A
        // without moving. The casts are made at the origin, near the Bell, and near the Counter
        // after W D*18.
        string[] screens = Play("click Start\nA D\nW*20\nA D\nS*20\nW D*18\nA D\n");
        Assert.StartsWith("No object hit by raycast.", screens[2]);
        Assert.StartsWith("Raycast hit: Bell\n♪ Bell\nPlaying audio for: Bell", screens[4]);
        Assert.StartsWith("Raycast hit: Counter\nObject hit (Counter) is not tagged as Interactable.", screens[7]);
    }

    [Fact]
    public void EOnTheCounterInteractsWithIt()
    {
        // E facing the Bell must not print the Counter's message; E after reaching the Counter
        // must print it first.
        string[] screens = Play("click Start\nW*20\nE\nS*20\nW D*18\nE\n");
        Assert.DoesNotContain("interact!!", screens[3]);
        Assert.StartsWith("interact!!", screens[6]);
    }
}
