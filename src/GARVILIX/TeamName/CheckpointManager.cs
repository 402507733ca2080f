using UnityEngine;

namespace GARVILIX.TeamName {
    /// <summary>
    /// Singleton that keeps the current respawn position and rotation across scene loads.
    /// </summary>
    public class CheckpointManager : MonoBehaviour
    {

        public static CheckpointManager Instance;

        // Position to respawn at, when respawning
        public Vector3 checkpointPos = new Vector3(0,0,0);

        // Rotation of the player to respawn at
        public Vector3 checkpointRot = new Vector3(90, 90, 0);

        private void Awake()
        {
            // The first instance survives scene changes, and any later copy destroys itself so
            // stored checkpoints are kept.
            if(Instance == null) {
                Instance = this;
                DontDestroyOnLoad(gameObject);

                // Runs only for the first instance, moving the tagged Player to (0,0,0); it fails
                // if there is no Player in the scene.
                GameObject.FindGameObjectWithTag("Player").transform.position = checkpointPos;
            }
            else {
                Destroy(gameObject);
            }
        }

        //used by checkpoints to update the checkpoint
        public void SetCheckpoint(Vector3 position, Vector3 rotation)
        {
            //update the position and rotation of player to respawn at later
            checkpointPos = position;
            checkpointRot = rotation;
        }

        public Vector3 GivePosition() {
            return checkpointPos;
        }

        public Vector3 GiveRotation() {
            return checkpointRot;
        }

    }
}
