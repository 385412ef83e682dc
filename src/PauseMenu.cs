/*
 * Toggles pausing with the Cancel button by showing the pause panel and freezing scaled time;
 * isPaused is static, so all instances share it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public static bool isPaused;

    private void Update()
    {
        // Check for Escape key press
        if (Input.GetButtonDown("Cancel"))
        {
            if (isPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        isPaused = false;
    }

    public void Pause()
    {
        pauseMenu.SetActive(true);
        // A zero time scale stops code driven by Time.deltaTime, such as timers, while Update
        // keeps running so Cancel can still resume.
        Time.timeScale = 0;
        isPaused = true;
    }
}
