/*
 * Shows or hides the pause panel and freezes time by setting Time.timeScale to 0, which also halts
 * motion driven by FixedUpdate. LoadMenu resets timeScale to 1 because a frozen value would carry
 * into the loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0;
        GameIsPaused = true;
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void ClickSound()
    {
        FindObjectOfType<AudioManager>().Play("Click");
    }
}
