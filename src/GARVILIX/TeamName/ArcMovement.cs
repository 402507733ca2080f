using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Moves the projectile in a straight line along its own up axis and removes it after lifeTime
    /// seconds.
    /// </summary>
    public class ArcMovement : MonoBehaviour
    {
        /// <summary>
        /// Range(0, 20) limits Inspector edits only; at 20 units/s over a 5 s life the projectile
        /// covers 100 units.
        /// </summary>
        [SerializeField, Range(0, 20)] private float moveSpeed = 20f;   // Speed of the projectile
        [SerializeField, Range(0, 30)] private float lifeTime = 5f;     // Time before the projectile disappears
        private Vector3 startPosition;    // Starting position of the projectile
        private float timeElapsed = 0f;   // Time since the projectile started moving

        void Start()
        {
            startPosition = transform.position;  // Record the starting position
        }

        void Update()
        {
            timeElapsed += Time.deltaTime;
            // The lifetime check comes before the move, so a projectile never moves on the frame
            // it is destroyed.
            if (timeElapsed >= lifeTime) {
                Destroy(gameObject);  // Destroy the projectile after the specified time
                return;
            }

            transform.position += transform.up * moveSpeed * Time.deltaTime;
        }
    }
}
