using UnityEngine;

/// <summary>
/// Camera-based sound interaction, triggered by interactionKey (A by default), with verbose logging
/// of each step.
/// </summary>
public class SoundInteraction : MonoBehaviour
{
    [SerializeField] private Camera playerCamera; // Reference to the Main Camera
    public float interactionDistance = 3f; // How far the raycast should reach
    public KeyCode interactionKey = KeyCode.A; // Key to trigger interaction

    private void Start()
    {
        // Only logs; playerCamera stays as assigned, and Interact requires it.
        if (playerCamera == null)
        {
            Debug.LogWarning("Player camera not assigned. Attempting to find Main Camera...");
        }
    }

    private void Update()
    {
        // Polled with no pause check, so this also works while timeScale is 0.
        if (Input.GetKeyDown(interactionKey))
        {
            Interact();
        }
    }

    private void Interact()
    {
        // Create a ray starting from the camera's position and pointing forward
        Ray ray = new Ray(playerCamera.transform.position, playerCamera.transform.forward);
        // Visible in the Scene view, or in the Game view with Gizmos on, for 2 seconds.
        Debug.DrawRay(playerCamera.transform.position, playerCamera.transform.forward * interactionDistance, Color.red, 2f); // Debug line

        // Cast from the camera, so it tests what the player sees rather than where the character
        // faces.
        if (Physics.Raycast(ray, out RaycastHit hit, interactionDistance))
        {
            Debug.Log("Raycast hit: " + hit.collider.name); // Debug log to show the object hit

            GameObject hitObject = hit.collider.gameObject;
            if (hitObject.CompareTag("Interactable"))
            {
                AudioSource audioSource = hitObject.GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    audioSource.Play();
                    Debug.Log("Playing audio for: " + hitObject.name);
                }
                else
                {
                    Debug.LogWarning("No AudioSource found on " + hitObject.name + "!");
                }
            }
            else
            {
                Debug.Log("Object hit (" + hitObject.name + ") is not tagged as Interactable.");
            }
        }
        else
        {
            Debug.Log("No object hit by raycast."); // Debug log if nothing is hit
        }
    }
}
