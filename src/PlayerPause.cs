/*
 * Toggles the pause menu on each OnPause call by passing the inverse of PauseMenu.isPaused.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class PlayerPause : MonoSingleton<PlayerPause>
{
    void OnPause()
    {
        PauseMenu.Instance.Pause(!PauseMenu.isPaused);

    }
    protected override void OnAwake()
    {
    }
}
