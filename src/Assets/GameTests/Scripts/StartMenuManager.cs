using UnityEngine;

public class StartMenuManager : MonoBehaviour
{
    [SerializeField] private GameObject startMenuPanel; // Reference to the Start Menu panel

    /// <summary>
    /// Runs on every scene load, including reloads from PauseMenu.RestartGame.
    /// </summary>
    private void Start()
    {
        // Show the start menu and pause the game
        startMenuPanel.SetActive(true);
        // Freezing time also stops Player.Update until the Start button is clicked.
        Time.timeScale = 0f; // Pause the game
    }

    public void OnStartButtonClicked()
    {
        // Hide the start menu and resume gameplay
        startMenuPanel.SetActive(false);
        Time.timeScale = 1f; // Unpause the game
    }

    public void OnExitButtonClicked()
    {
        // Exit the game
        Application.Quit();
    }
}
