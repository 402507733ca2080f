/*
 * Deactivates its own GameObject at Start when running as a WebGL player.
 */
using UnityEngine;

public class HideOnPlatform : MonoBehaviour
{
    void Start()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            gameObject.SetActive(false);
        }
    }
}
