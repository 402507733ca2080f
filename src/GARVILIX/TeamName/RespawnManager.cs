/*
 * Turns a respawn input into the respawn event on EventManager. Initialize replaces the
 * placeholder action made in Awake with the given one, enables it and subscribes, and OnDisable
 * undoes both.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace GARVILIX.TeamName {
    public class RespawnManager : MonoBehaviour
    {
        private InputAction respawn;

        private void Awake() {
            respawn = new InputAction();
        }

        public void Initialize(InputAction respawn, CheckpointManager checkpointManager)
        {
            this.respawn = respawn;
            respawn.Enable();
            respawn.performed += Respawn_Performed;
        }

        private void OnDisable()
        {
            respawn.Disable();
            respawn.performed -= Respawn_Performed;
        }

        private void Respawn_Performed(InputAction.CallbackContext cxt)
        {
            EventManager.Instance.EmitEvent("respawn");
        }
    }

}
