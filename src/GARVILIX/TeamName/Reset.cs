/*
 * Reloads the active scene when the reset input action is performed. Initialize replaces the held
 * action, enables it and subscribes to it; OnDisable disables it and unsubscribes.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace GARVILIX.TeamName
{   
    public class Reset : MonoBehaviour
    {
        InputAction inputReset;

        private void Awake()
        {
            // This gives inputReset a non-null action, so OnDisable has one to act on even before
            // Initialize runs.
            inputReset = new InputAction();
        }
        public void Initialize(InputAction inputReset)
        {
            this.inputReset = inputReset;
            inputReset.Enable();
            inputReset.performed += Reset_Performed;
        }

        private void OnDisable()
        {
            inputReset.Disable();
            inputReset.performed -= Reset_Performed;
        }

        private void Reset_Performed(InputAction.CallbackContext cxt)
        {
            // This is a single-mode load by name, so all other loaded scenes are unloaded and only
            // the active scene remains.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
