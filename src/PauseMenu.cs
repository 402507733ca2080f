using UnityEngine;

/// <summary>
/// Shows or hides the pause menu, stopping time and freeing the cursor while paused.
/// </summary>
public class PauseMenu : MonoSingleton<PauseMenu>
{
    public static bool isPaused;

    [SerializeField] private GameObject pauseMenu;

    public void Pause(bool pause)
    {
        pauseMenu.SetActive(pause);
        Time.timeScale = pause ? 0f : 1f;
        Cursor.lockState = pause ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = pause;
        isPaused = pause;
    }

    protected override void OnAwake()
    {
    }
}
