using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARVILIX.TeamName
{
    public class LevelLoader : MonoBehaviour
    {
        [SerializeField] private string[] subScenes; // Array of sub-scenes to load
        [SerializeField] private string loadBeforeAll = "LevelTemplate"; // Scene to load before all other scenes
        [SerializeField] private string bgmTrackName; // Name of the background music track to play
        private AudioManager audioManager; // Reference to the AudioManager instance

        void Start()
        {
            // Load the pre-load scene first if it's not already loaded
            if (!SceneManager.GetSceneByName(loadBeforeAll).IsValid())
            {
                // Skipped when a scene of that name is already loaded, so the template is never
                // loaded twice.
                SceneManager.LoadScene(loadBeforeAll, LoadSceneMode.Additive);
            }
            
            // Start loading the sub-scenes
            foreach (string subScene in subScenes)
            {
                // Loads are started without waiting, so sub-scenes appear over later frames.
                SceneManager.LoadSceneAsync(subScene, LoadSceneMode.Additive);
            }
            
            // Stop any currently playing tracks
            audioManager = AudioManager.Instance;
            // AudioManager.Instance must already exist when this Start runs.
            audioManager.StopAll();
            
        }

    }
}
