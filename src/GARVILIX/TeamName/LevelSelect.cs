/*
 * Level button that shows its level number. Initialize sets both the outline color and whether the
 * button can be clicked from one unlocked flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace GARVILIX.TeamName
{
    public class LevelSelect : MonoBehaviour
    {
        [Header("References")]
        [SerializeField]
        private TMP_Text levelText;
        
        [SerializeField]
        private Outline outline;
        
        [SerializeField]
        private Button button;

        private bool isUnlocked = false;
        
        public void Initialize(int levelNumber, bool unlocked)
        {
            levelText.text = levelNumber.ToString();
            isUnlocked = unlocked;
            UpdateButtonAppearance();
        }
        
        private void UpdateButtonAppearance()
        {
            // Unlocked buttons get a blue built from the 0–255 channels 59, 95, 197, each divided
            // by 255. Locked buttons are gray and cannot be clicked.
            outline.effectColor = isUnlocked ? new Color(59f / 255f, 95f / 255f, 197f / 255f) : Color.gray;
            button.interactable = isUnlocked;
        }
        
    }
}
