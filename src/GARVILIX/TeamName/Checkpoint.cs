/*
 * Marks a respawn point. When an object tagged Player enters this trigger, it stores this object's
 * position and the serialized player rotation in the CheckpointManager singleton, and FixedUpdate
 * then raises the flag by riseDist. Start must run first so the flag's start and target positions
 * exist.
 */
using UnityEngine;

namespace GARVILIX.TeamName {
    public class Checkpoint : MonoBehaviour
    {
        [SerializeField]
        private GameObject flag;
        [SerializeField]
        private Vector3 playerRotation = Vector3.zero;

        private float riseDist = 2.1f;
        private bool flagRising = false;
        private bool visited = false;
        private Vector3 startPosition;
        private Vector3 targetPosition;
        private float time = 0;
        

        // Start is called before the first frame update
        void Start()
        {
            startPosition = flag.transform.position;
            targetPosition = startPosition + new Vector3(0, riseDist, 0); 
        }

        private void OnTriggerEnter(Collider collide)
        {
            //means player has entered the trigger for the checkpoint
            if(collide.CompareTag("Player")) {
                // Saving happens on every entry, even after the flag has risen, so re-entering
                // moves the respawn point back here.
                SaveCheckpoint();
                flagRising = true;
            }
        }

        private void SaveCheckpoint()
        {
            CheckpointManager.Instance.SetCheckpoint(transform.position, playerRotation);
        }


        private void FixedUpdate() {
            if(flagRising && !visited) {
                time += Time.fixedDeltaTime;
                // time is used directly as the Lerp fraction, so the rise takes one second of
                // physics time, about 50 steps when fixedDeltaTime is 0.02.
                flag.transform.position = Vector3.Lerp(startPosition, targetPosition, time);

                if(time >= 1) {
                    visited= true;
                    flagRising = false;
                }
            }
        }
    }
}
