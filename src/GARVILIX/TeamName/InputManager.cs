/*
 * Creates the generated input action set, enables its Player map, and hands each action to the
 * component that handles it. Awake adds Reset and RespawnManager to this object and finds
 * CheckpointManager, ForwardLunge and PlayerGrapple in the scene. For one component, Unity runs
 * Awake before OnEnable, so all five references are filled before they are used.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GARVILIX.TeamName
{
    public class InputManager : MonoBehaviour
    {
        private ProjectAction inputList;
        private Reset reset;
        private RespawnManager respawnManager;
        private CheckpointManager checkpointManager;
        private ForwardLunge forwardLunge;
        private PlayerGrapple grapple;

        private void Awake()
        {
            // Player inputs
            inputList = new ProjectAction();

            // Find components
            reset = gameObject.AddComponent<Reset>();
            // Reset and RespawnManager are added rather than looked up, so each Awake puts new
            // instances on this object.
            respawnManager = gameObject.AddComponent<RespawnManager>();
            // FindObjectOfType returns the first active instance of each type, so the others are
            // expected to exist once in the scene.
            checkpointManager = FindObjectOfType<CheckpointManager>();
            forwardLunge = FindObjectOfType<ForwardLunge>();
            grapple = FindObjectOfType<PlayerGrapple>();
        }

        /// <summary>
        /// The Player map is enabled before the actions are passed on. Reset.Initialize enables its
        /// own action as well.
        /// </summary>
        private void OnEnable()
        {
            // Enable player input
            inputList.Player.Enable();

            // Enable reset input
            reset.Initialize(inputList.Player.Reset);

            // Enable forward lunge input
            forwardLunge.Initialize(inputList.Player.Lunge);

            // Enable respawn input
            respawnManager.Initialize(inputList.Player.Respawn, checkpointManager);

            // Enable grapple input
            grapple.Initialize(inputList.Player.Grapple);
        }
    }
}
