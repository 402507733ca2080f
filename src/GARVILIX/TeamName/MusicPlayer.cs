using UnityEngine;

namespace GARVILIX.TeamName
{
/// <summary>
/// Plays the clip registered under "BGM" once, when this object starts.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    private AudioManager audioManager;
    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.Instance;
        Debug.Log("Attempting to play BGM");
        audioManager.Play("BGM");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
}
