using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Being static, it keeps its value across scene reloads, hence the reset in RestartGame.
    /// </summary>
    public static bool IsGamePaused = false; // Static para acesso global
    public GameObject pauseMenuUI; // Referência à UI do menu de pausa

    [SerializeField] private GameObject scorePanel;
    [SerializeField] private GameObject modePanel;
    [SerializeField] private Player playerScript;

    private void Update()
    {
        // Verifica se o botão de pausa foi pressionado
        if (Input.GetKeyDown(KeyCode.Escape)) // Usando a tecla Escape diretamente
        {
            if (IsGamePaused)
                ResumeGame();
            else
                PauseGame();
        }
    }

    public void ResumeGame()
    {
        pauseMenuUI.SetActive(false); // Esconde o painel de pausa
        // The score panel comes back only in Testing mode; in Exploration it stays hidden.
        if(playerScript.currentMode == Player.GameMode.Testing)scorePanel.SetActive(true);
        modePanel.SetActive(true);
        Time.timeScale = 1f; // Retoma o tempo de jogo
        IsGamePaused = false;
    }

    public void PauseGame()
    {
        pauseMenuUI.SetActive(true); // Mostra o painel de pausa
        scorePanel.SetActive(false);
        modePanel.SetActive(false);
        // A zero timeScale also stops Player.Update, which returns early at zero.
        Time.timeScale = 0f; // Pausa o tempo de jogo
        IsGamePaused = true;
    }

    public void RestartGame()
    {
        // timeScale is global and persists through LoadScene; without this the reloaded scene
        // starts frozen.
        Time.timeScale = 1f; // Retoma o tempo de jogo antes de reiniciar
        IsGamePaused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Debug.Log("Game is exiting...");
        Application.Quit(); // Fecha o jogo
    }
}
