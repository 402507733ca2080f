using UnityEngine;
using UnityEngine.UI;

namespace GARVILIX.TeamName
{
    public class LevelSelectManager : MonoBehaviour
    {
        
        [Header("Level Select Settings")]
        [SerializeField]
        private GameObject levelButtonPrefab;
        
        [SerializeField]
        private Transform gridParent;
        
        [SerializeField]
        private int numLevels = 10;  // total number of levels
        
        [SerializeField]
        private int unlockedLevels = 5;  // example: first five levels unlocked for testing
        
        [Header("References")]
        
        [SerializeField]
        private GameObject loadingScreen;
        
        [SerializeField]
        private GameObject levelSelectScreen;
        
        [SerializeField]
        private GameObject mainMenuScreen;
        
        [SerializeField]
        private MainMenu mainMenuScript;
        
        // Start is called before the first frame update
        void Start()
        {
            GenerateLevelButtons();
        }

        private void GenerateLevelButtons()
        {
            // Create a button for each level
            for (int i = 1; i <= numLevels; i++)
            {
                GameObject buttonObj = Instantiate(levelButtonPrefab, gridParent);
            
                // Initialize button with level number and unlock state
                LevelSelect levelButton = buttonObj.GetComponent<LevelSelect>();
                // Levels count from 1, so with unlockedLevels 5, buttons 1 to 5 are unlocked and 6
                // onward are locked.
                levelButton.Initialize(i, i <= unlockedLevels);
            
                // Store level index for button click
                int levelIndex = i;
                // The lambda captures the per-iteration copy; capturing the shared loop variable i
                // would make every button load level numLevels + 1.
                buttonObj.GetComponent<Button>().onClick.AddListener(() => LoadLevel(levelIndex));
            }
        }
        
        /// <summary>
        /// Scene names are built as "Level" plus the number, e.g. button 3 loads "Level3", so level
        /// scenes must be named to match.
        /// </summary>
        private void LoadLevel(int levelIndex){
            levelSelectScreen.SetActive(false);
            loadingScreen.SetActive(true);
            
            // Load the selected level
            mainMenuScript.LoadLevelName("Level" + levelIndex);
        }
        
    }
}
