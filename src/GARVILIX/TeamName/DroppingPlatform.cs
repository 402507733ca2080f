using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Drops the platform once, by dropDistance, the first time the player collides with it.
    /// </summary>
    public class DroppingPlatform : MonoBehaviour
    {
        [SerializeField]
        private float dropDistance = 5f;  // How far the platform drops
        [SerializeField]
        private float dropSpeed = 3f;

        private bool dropping = false;
        private bool dropped = false;
        private Vector3 startPosition;
        private Vector3 targetPosition;
        private float time = 0;

        // Start is called before the first frame update
        void Start()
        {
            startPosition = gameObject.transform.position;
            targetPosition = startPosition - new Vector3(0, dropDistance, 0);
        }

        // Update is called once per frame
        void FixedUpdate()
        {
            // Check if the platform should start dropping
            if (dropping && !dropped)
            {
                // dropSpeed scales the Lerp factor, so the 3f default finishes the drop in about
                // 0.33 s.
                time += Time.fixedDeltaTime *  dropSpeed;
                gameObject.transform.position = Vector3.Lerp(startPosition, targetPosition, time);
                // dropped stays true, so later collisions set dropping but the platform never
                // moves again.
                if(time >= 1) {
                    dropped = true;
                    dropping = false;
                }
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            // Check if the player has landed on the platform
            if (collision.gameObject.CompareTag("Player"))
            {
                dropping = true;
            }
        }

    }
}
