/*
 * Loads the scene at build index 0 once delayInSeconds have passed after Start, scheduled through
 * Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitchAfterSeconds : MonoBehaviour
{
    public float delayInSeconds = 11f; // Time delay in seconds

    void Start()
    {
        Invoke(nameof(SwitchScene), delayInSeconds);
    }

    void SwitchScene()
    {
        SceneManager.LoadScene(0);
    }
}
