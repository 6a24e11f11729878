/*
 * Composes the game's single scene in code and runs the player loop on lines read from standard
 * input. Main registers ComposeScene as build index 0 before handing over control, and the loop
 * calls it each time that scene loads. ComposeScene builds the player with its eye camera, the
 * sound objects, a second camera and every UI panel. It then links each button to a behaviour's
 * method and fills private fields by name through Set, as a saved scene would.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: composes the game's one scene, as the scene file would hold it, and plays it on typed input.
public static class Program
{
    public static void Main()
    {
        // Run loads index 0 first, so this registration has to come before Run.
        SceneManager.scenesInBuild.Add(ComposeScene);
        // Blocks until the input ends or the game quits; each typed line produces frames and then
        // one printed screen.
        Application.Run(Console.In);
    }

    private static void ComposeScene()
    {
        GameObject playerObject = new GameObject("Player");
        Player player = playerObject.AddComponent<Player>();
        playerObject.AddComponent<Animator>();
        // Set writes a field by name through reflection, private ones included, and returns its
        // target so calls chain; a field name the type lacks makes it throw.
        playerObject.AddComponent<PlayerAnimator>().Set("player", player);
        GameInput gameInput = playerObject.AddComponent<GameInput>();
        AudioSource feedbackAudioSource = playerObject.AddComponent<AudioSource>();

        List<GameObject> soundObjects = new List<GameObject>();
        // Each sound object sits 4 units from the origin along one axis, so a player starting at
        // the origin reaches it by walking straight with one key; the tests' walkTo map depends on
        // this layout.
        foreach ((string name, int x, int z) in new[] { ("Bell", 0, 4), ("Drum", 4, 0), ("Dog", 0, -4), ("Phone", -4, 0) })
        {
            GameObject soundObject = Place(name, x, z);
            // Only these four get the Interactable tag; the Counter has none, and the tests expect
            // it reported as not interactable.
            soundObject.tag = "Interactable";
            // Each clip carries its object's name, which is what a played sound prints, for
            // example "♪ Bell".
            soundObject.AddComponent<AudioSource>().clip = new AudioClip { name = name };
            soundObjects.Add(soundObject);
        }
        // The Counter at (3, 3) has a collider, so rays and movement meet it, but no AudioSource.
        Place("Counter", 3, 3).AddComponent<ClearCounter>();

        // Camera_1 is the player's eye: it stands and faces as the player does.
        GameObject camera1 = new GameObject("Camera_1");
        camera1.transform.SetParent(playerObject.transform);
        Camera playerCamera = camera1.AddComponent<Camera>();
        camera1.AddComponent<SoundInteraction>().Set("playerCamera", playerCamera);
        GameObject camera2 = new GameObject("Camera_2");
        camera2.AddComponent<Camera>();
        // Camera_2 starts inactive, so only Camera_1 is shown until the switcher swaps them.
        camera2.SetActive(false);
        GameObject cameraSwitcher = new GameObject("CameraSwitcher");
        // This Animator is where the Camera button's trigger lands; the tests expect a Change flag
        // on it after one click.
        cameraSwitcher.AddComponent<Animator>();
        SwitchCamera switchCamera = cameraSwitcher.AddComponent<SwitchCamera>();
        switchCamera.Camera_1 = camera1;
        switchCamera.Camera_2 = camera2;

        GameObject gameManager = new GameObject("GameManager");
        GameObject startMenu = new GameObject("StartMenu");
        StartMenuManager startMenuManager = gameManager.AddComponent<StartMenuManager>().Set("startMenuPanel", startMenu);
        Button startButton = MakeButton("Start", startMenu, startMenuManager.OnStartButtonClicked);
        // The tests expect "[Start] PlayIcon" on the very first screen, so the sprite must reach
        // the button's image during the first frame.
        startButton.gameObject.AddComponent<ButtonImageSetter>().Set("targetButton", startButton).Set("buttonImage", new Sprite { name = "PlayIcon" });
        MakeButton("Exit", startMenu, startMenuManager.OnExitButtonClicked);

        GameObject modePanel = new GameObject("ModePanel");
        MakeButton("Mode", modePanel, player.ToggleGameMode);
        // One click runs both listeners in the order they were added: changeCamera first, then
        // ManageCamera.
        MakeButton("Camera", modePanel, switchCamera.changeCamera).onClick.AddListener(switchCamera.ManageCamera);
        GameObject scorePanel = new GameObject("ScorePanel");
        GameObject congratulationPanel = new GameObject("CongratulationPanel");

        GameObject pauseMenuPanel = new GameObject("PauseMenu");
        // The tests expect ModeText to vanish while paused and TimerText to return on resume in
        // Testing, so PauseMenu is handed both panels and the player.
        PauseMenu pauseMenu = gameManager.AddComponent<PauseMenu>().Set("scorePanel", scorePanel).Set("modePanel", modePanel).Set("playerScript", player);
        pauseMenu.pauseMenuUI = pauseMenuPanel;
        MakeButton("Resume", pauseMenuPanel, pauseMenu.ResumeGame);
        MakeButton("Restart", pauseMenuPanel, pauseMenu.RestartGame);
        MakeButton("Quit", pauseMenuPanel, pauseMenu.QuitGame);
        // The pause buttons are children of this panel, so hiding it hides them too.
        pauseMenuPanel.SetActive(false);

        // The two subtitles have no panel, so hiding a panel never hides them, while the mode and
        // timer texts disappear along with their panels.
        player.Set("gameInput", gameInput).Set("playerCamera", playerCamera)
            .Set("interactionSubtitle", MakeText("InteractionSubtitle", null)).Set("feedbackSubtitle", MakeText("FeedbackSubtitle", null))
            .Set("modeDisplayText", MakeText("ModeText", modePanel)).Set("timerText", MakeText("TimerText", scorePanel))
            .Set("congratulationPanel", congratulationPanel).Set("scorePanel", scorePanel).Set("modePanel", modePanel)
            .Set("congratulationMessage", MakeText("CongratulationMessage", congratulationPanel)).Set("mistakesText", MakeText("MistakesText", congratulationPanel))
            .Set("explorationButton", MakeButton("Exploration", congratulationPanel, null)).Set("tryAgainButton", MakeButton("TryAgain", congratulationPanel, null))
            .Set("feedbackAudioSource", feedbackAudioSource).Set("correctAnswerClip", new AudioClip { name = "Correct" })
            .Set("wrongAnswerClip", new AudioClip { name = "Wrong" }).Set("findObjectAudio", new AudioClip { name = "FindTheObject" })
            .Set("interactableObjects", soundObjects);
    }

    /// <summary>
    /// Puts a named object at (x, 0, z) with a box collider of the default 1 by 1 by 1 size,
    /// centred on that point.
    /// </summary>
    private static GameObject Place(string name, int x, int z)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, 0, z);
        placed.AddComponent<BoxCollider>();
        return placed;
    }

    /// <summary>
    /// Parenting to panel makes the button visible only while panel is active; panel must not be
    /// null here, and a null onClick leaves the button without a listener.
    /// </summary>
    private static Button MakeButton(string name, GameObject panel, Action onClick)
    {
        GameObject buttonObject = new GameObject(name);
        buttonObject.transform.SetParent(panel.transform);
        Button button = buttonObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    private static TMP_Text MakeText(string name, GameObject panel)
    {
        GameObject textObject = new GameObject(name);
        // A null panel leaves the text at the top level, where no panel's SetActive can hide it.
        textObject.transform.SetParent(panel?.transform);
        return textObject.AddComponent<TMP_Text>();
    }
}
