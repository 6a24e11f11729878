/*
 * Drives the player in two modes. Each unpaused frame it moves a capsule from GameInput and casts
 * a forward ray to show an interaction hint. On the interaction key it plays a tagged object's
 * sound in Exploration, or checks the object against a random target in Testing. ChangeMode resets
 * the test state and panels, and EndTest shows the result and sets Time.timeScale to 0, which
 * stops Update until ChangeMode restores it. The GameInput interact event separately calls
 * ClearCounter.Interact on hit objects.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public static Player Instance {  get; private set; }

    [SerializeField] private GameInput gameInput;
    [SerializeField] private Camera playerCamera;
    [SerializeField] private TMP_Text interactionSubtitle; // Main subtitles for interactions
    [SerializeField] private TMP_Text feedbackSubtitle;   // Test feedback subtitles
    [SerializeField] private TMP_Text modeDisplayText; // New UI element for showing the current mode
    [SerializeField] private TMP_Text timerText; // Reference to the timer text element
    [SerializeField] private GameObject congratulationPanel; // Reference to the congratulation panel
    [SerializeField] private GameObject scorePanel; // Reference to the score panel
    [SerializeField] private GameObject modePanel; // Reference to mode panel
    [SerializeField] private TMP_Text congratulationMessage; // Reference to congratulation message
    [SerializeField] private TMP_Text mistakesText;
    [SerializeField] private Button explorationButton; // Button to change mode to Exploration
    [SerializeField] private Button tryAgainButton; // Button to reset and try again
    [SerializeField] private AudioSource feedbackAudioSource; // Audio source for feedback sounds
    [SerializeField] private AudioClip correctAnswerClip; // Audio clip for correct answer
    [SerializeField] private AudioClip wrongAnswerClip;   // Audio clip for wrong answer
    [SerializeField] private AudioClip findObjectAudio;   // Audio clip for "Find the object..."

    /// <summary>
    /// Pool the Testing target is drawn from; a target must also carry the Interactable tag to be
    /// matched and an AudioSource to be heard.
    /// </summary>
    [SerializeField] private List<GameObject> interactableObjects;      

    public float interactionDistance = 3f; // How far the raycast should reach
    public KeyCode interactionKey = KeyCode.E; // Key to trigger interaction

    private bool isWalking;

    private float testStartTime; // To track the start time of the test

    /// <summary>
    /// Wrong picks in the current test; reset to 0 when ChangeMode enters Testing.
    /// </summary>
    private int mistakesCount;

    /// <summary>
    /// Testing target; null in Exploration and before the first test.
    /// </summary>
    private GameObject currentTargetObject;

    public enum GameMode { Exploration, Testing }
    /// <summary>
    /// Serialized, so the Inspector value is the starting mode; Start only displays it and does not
    /// call ChangeMode, so no target is picked until a mode change.
    /// </summary>
    public GameMode currentMode;

    private void Awake()
    {
        // A second Player only logs an error and still replaces the first, so the last to wake is
        // kept.
        if(Instance != null)
        {
            Debug.LogError("There is more than one player instance!");
        }
        Instance = this;
    }

    private void Start()
    {
        if (interactableObjects == null || interactableObjects.Count == 0)
        {
            Debug.LogWarning("Interactable objects list is empty. Ensure you assign objects in the Inspector or populate dynamically.");
        }

        UpdateModeDisplay();
        ClearSubtitles();
        congratulationPanel.SetActive(false); // Hide congratulation panel initially
        scorePanel.SetActive(false); // Hide score panel initially

        // Assign button listeners
        explorationButton.onClick.AddListener(() => ChangeMode(GameMode.Exploration));
        tryAgainButton.onClick.AddListener(() => ChangeMode(GameMode.Testing));

        gameInput.OnInteractAction += GameInput_OnInteractAction;
    }

    private void GameInput_OnInteractAction(object sender, System.EventArgs e)
    {
        // Same forward ray from the player's origin as the other checks; only objects with a
        // ClearCounter react here, whatever their tag.
        Ray ray = new Ray(transform.position, transform.forward);

        if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance))
        {
            ClearCounter clearCounter = hit.collider.GetComponent<ClearCounter>();
            if (clearCounter != null)
            {
                clearCounter.Interact();
            }
        }
    }

    private void Update()
    {
        // Não processa Update se o jogo estiver pausado
        if (Time.timeScale == 0f) return;

        HandleMovement();
        CheckForInteractable();
        
        if (Input.GetKeyDown(interactionKey))
        {
            InteractSound();
        }

        // Update timer display if in Testing mode
        if (currentMode == GameMode.Testing)
        {
            UpdateTimerDisplay();
        }
    }

    private void HandleMovement()
    {
        Vector2 inputVector = gameInput.GetMovementPlayer();

        Vector3 moveDir = new Vector3(inputVector.x, 0, inputVector.y);

        // About 7 units per second: at 60 fps deltaTime is about 0.0167, giving about 0.117 units
        // per frame.
        float moveDistance = 7f * Time.deltaTime;
        float playerRadius = 0.7f;
        float playerCapsuleHeight = 2f;

        // Sweeps a 0.7-radius capsule from the feet to 2 units up along the move direction; any
        // hit within this frame's step cancels the whole step, with no sliding along walls.
        bool canMove = !Physics.CapsuleCast(transform.position,
                            transform.position + Vector3.up * playerCapsuleHeight, 
                            playerRadius, moveDir, moveDistance);

        if (canMove)
            transform.position += moveDir * moveDistance;

        // Set from input rather than actual motion, so pushing into a wall still counts as
        // walking.
        isWalking = moveDir != Vector3.zero;

        if (isWalking)
            transform.forward = Vector3.Slerp(transform.forward, moveDir, Time.deltaTime * 10f);
    }

    private void CheckForInteractable()
    {
        Ray ray = new Ray(transform.position, transform.forward);

        // Only the tag is checked, so the hint shows for any tagged object, even one without an
        // AudioSource.
        if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance) && hit.collider.gameObject.CompareTag("Interactable"))
        {
            interactionSubtitle.text = "Press E to interact";
            interactionSubtitle.enabled = true;
        }
        else
        {
            interactionSubtitle.text = "";
            interactionSubtitle.enabled = false;
        }
    }


    private void InteractSound()
    {
        Ray ray = new Ray(transform.position, transform.forward);

        if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance))
        {
            GameObject hitObject = hit.collider.gameObject;

            if (hitObject.CompareTag("Interactable"))
            {
                if(currentMode == GameMode.Exploration)
                {
                    AudioSource audioSource = hitObject.GetComponent<AudioSource>();
                    if (audioSource != null)
                    {
                        audioSource.Play();
                        Debug.Log("Playing sound for: " + hitObject.name);
                    }
                }
                else if (currentMode == GameMode.Testing)
                {
                    // Checked before the pick is judged, so the tenth wrong pick only shows
                    // feedback, and the next interaction on a tagged object ends the test as a
                    // failure.
                    if(mistakesCount == 10)
                    {
                        EndTest(false);
                        return;
                    }

                    // Reference comparison with the object from PickRandomObject; a tagged object
                    // outside interactableObjects can never match.
                    if (hitObject == currentTargetObject)
                    {
                        PlayFeedback(correctAnswerClip, "Yes, that's the correct object!");
                        // EndTest freezes time right after the feedback starts, and Invoke runs on
                        // scaled time, so the 2 s subtitle clear waits until time resumes.
                        EndTest(true); // End test after correct answer
                    }
                    else
                    {

                        mistakesCount += 1;
                        PlayFeedback(wrongAnswerClip, "That's not the right object. Keep looking!");
                    }
                }
            }
        }
    }

    private void PlayFeedback(AudioClip feedbackClip, string subtitle)
    {
        // Play the audio clip using PlayOneShot
        if (feedbackAudioSource != null && feedbackClip != null)
        {
            feedbackAudioSource.PlayOneShot(feedbackClip);
        }

        // Show the feedback subtitle immediately
        feedbackSubtitle.text = subtitle;
        feedbackSubtitle.enabled = true;

        // Each call schedules its own clear, so a clear left from an earlier call can blank a
        // newer subtitle before its own 2 s pass.
        Invoke(nameof(ClearFeedbackSubtitle), 2f);
    }

    private void ClearFeedbackSubtitle()
    {
        feedbackSubtitle.text = "";
        feedbackSubtitle.enabled = false;
    }


    private void PickRandomObject()
    {
        // With no objects the target stays as it was, null after Exploration, yet ChangeMode still
        // starts the timer.
        if (interactableObjects == null || interactableObjects.Count == 0)
        {
            Debug.LogWarning("No interactable objects available.");
            return;
        }

        // Pick a random object
        currentTargetObject = interactableObjects[Random.Range(0, interactableObjects.Count)];
        Debug.Log("Target object for testing: " + currentTargetObject.name);

        // Play the "Find the object..." audio clip
        PlayFeedback(findObjectAudio, "Find the object that sounds like...");

        // Play the target object's sound
        Invoke(nameof(PlayTargetObjectSound), 2f);
    }

    private void PlayTargetObjectSound()
    {
        // Covers a switch to Exploration during the 2 s delay, which sets the target to null.
        if (currentTargetObject != null)
        {
            AudioSource audioSource = currentTargetObject.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }
    }
    public void ToggleGameMode()
    {
        if (currentMode == GameMode.Exploration)
            ChangeMode(GameMode.Testing);
        else
            ChangeMode(GameMode.Exploration);
    }
    
    private void ChangeMode(GameMode newMode)
    {
        currentMode = newMode;
        ClearSubtitles();

        // Handle logic for switching modes
        if (currentMode == GameMode.Testing)
        {
            // Reset before picking; testStartTime is taken after PickRandomObject, so the 2 s
            // before the target sound counts toward the time.
            mistakesCount = 0;
            PickRandomObject();
            testStartTime = Time.time; // Start timer
            timerText.enabled = true; // Show timer in Testing mode
            scorePanel.SetActive(true);
            modePanel.SetActive(true);
        }
        else
        {
            currentTargetObject = null;
            timerText.text = ""; // Clear timer text
            timerText.enabled = false; // Hide timer in Exploration mode
            scorePanel.SetActive(false);
            modePanel.SetActive(true);
        }

        UpdateModeDisplay();
        congratulationPanel.SetActive(false);

        // Undoes the freeze from EndTest or a pause, so choosing a mode resumes play.
        Time.timeScale = 1f;
    }

    private void UpdateModeDisplay()
    {
        if (modeDisplayText != null)
        {
            modeDisplayText.text = $"Mode: {currentMode}";
        }
    }

    private void UpdateTimerDisplay()
    {
        if (timerText != null)
        {
            // Scaled time, e.g. started at 12.10 and now 17.53 gives "Time: 5.43 s".
            float elapsedTime = Time.time - testStartTime;
            timerText.text = $"Time: {elapsedTime:F2} s";
        }
    }
    private void EndTest(bool isSuccess)
    {
        float totalTime = Time.time - testStartTime; // Calculate total time
       
        scorePanel.SetActive(false);
        modePanel.SetActive(false);
        congratulationPanel.SetActive(true); // Show congratulation panel
        // Update the congratulation message with total time
        congratulationMessage.text = isSuccess ? $"Congratulations!\nYou completed the test in {totalTime:F2} seconds!"
            : $"You made 10 mistakes\nTry again!";
        // On failure mistakesText keeps its previous text.
        if (isSuccess) mistakesText.text = $"Mistakes: {mistakesCount}";
        
        // Freezes Player.Update and scaled-time Invokes until ChangeMode sets it back to 1.
        Time.timeScale = 0f;
    }

    private void ClearSubtitles()
    {
        interactionSubtitle.text = "";
        interactionSubtitle.enabled = false;

        feedbackSubtitle.text = "";
        feedbackSubtitle.enabled = false;
    }

    public bool IsWalking() => isWalking;
}
