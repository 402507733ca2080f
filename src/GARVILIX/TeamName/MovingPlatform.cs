using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Kinematic-style platform that goes back and forth between its start and one target, pausing
    /// at each end and passing its motion on to the player.
    /// </summary>
    public class MovingPlatform : MonoBehaviour
    {

        [SerializeField]
        private float distance = 2f; // The distance the platform will move 
        [SerializeField]
        private float speed = 1f; // The speed the platform will move
        [SerializeField]
        private float stayLength; // The amount of time the platform will stay still at the ends of each trip
        [SerializeField]
        private MovementAxis axis; // Horizontal or Vertical

        private Rigidbody rb; // platforms rigidbody
        private Vector3 initialPosition;// platforms starting position
        private Vector3 targetPosition;// point other than starting position that the platform will move towards
        private Vector3 previousPosition; // position the platform was previously in

        private Vector3 platformVelocity; // platforms velocity
        private bool movingToTarget = true; // starts out moving towards target direction
        private bool isWaiting = false; // whether the platform is at the end of trip, waiting before going back
        private float waitTimer = 0f; // time elaspe while waiting post trip


        /// <summary>
        /// The enum's order matters, because the Inspector stores the axis as its integer index.
        /// </summary>
        [SerializeField]
        enum MovementAxis // which direction does the platform move
        {
            Horizontal,
            Vertical
        }


        void Start()
        {
            // get the rigidbody and set its interpoltaion to interpolate that mmoves more smoothly. set collision detection to continous so
            // official collisions on platforms and collider respond better. 
            rb = GetComponent<Rigidbody>();
            // Interpolation smooths rendering between physics steps, and continuous detection
            // keeps fast contacts from passing through the platform.
            rb.interpolation = RigidbodyInterpolation.Interpolate;
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous;

            // The start is read from the Rigidbody rather than the transform so that it matches
            // the frame that MovePosition works in.
            initialPosition = rb.position; // set rigidbody position at initial position

            // The target is fixed once at Start, so changing axis or distance at runtime has no
            // effect.
            CalculateTargetPosition(); 

            previousPosition = initialPosition; // update the previous position
        }

        void FixedUpdate()
        {
            // if the platform is waiting at the end, accumulate time passed
            if (isWaiting)
            {
                waitTimer += Time.fixedDeltaTime;
                // if time passed is grater than the wait time, change direction of platform movement
                if (waitTimer >= stayLength)
                {
                    isWaiting = false;  // no longer in waiting state
                    waitTimer = 0f; // reset wait timer
                    movingToTarget = !movingToTarget; // reverse the movement direction
                }
                // Returning early means no movement happens and platformVelocity keeps its last
                // value during the pause.
                return;
            }

            // if the platform is not waiting, have the platform move towards the target position 
            Vector3 destination = movingToTarget ? targetPosition : initialPosition;
            
            // if still far from destination then move closer
            if (Vector3.Distance(rb.position, destination) > speed * Time.deltaTime)
            {
                rb.MovePosition(Vector3.MoveTowards(rb.position, destination, speed * Time.deltaTime));
            }
            else
            {
                // if the platform reaches destination, then enter waiting state
                rb.MovePosition(destination);
                isWaiting = true;
            }

            // get the platforms most recent velocity
            platformVelocity = (rb.position - previousPosition) / Time.fixedDeltaTime;
            // update the previous position for next check
            previousPosition = rb.position;
        }


        void CalculateTargetPosition()
        {
            // If tthe axis is horizontal, then have target position be for in the horizontal direction
            if (axis == MovementAxis.Horizontal)
            {
                // Horizontal trips follow the platform's own right axis, so rotating the platform
                // changes the path.
                targetPosition = initialPosition + transform.right * distance; 
            }
            // if the axis is vertical, then have the target position be for in the vertical position
            else if (axis == MovementAxis.Vertical)
            {
                // Vertical trips always go straight up in world space, whatever the rotation.
                targetPosition = initialPosition + Vector3.up * distance;
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                HandlePlayerCollision(collision.gameObject);
            }
        }

        /// <summary>
        /// The player is handled again on every stay frame so that their speed keeps following the
        /// platform.
        /// </summary>
        private void OnCollisionStay(Collision collision)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                HandlePlayerCollision(collision.gameObject);
            }
        }

        /// <summary>
        /// Keeps the player's own motion relative to the platform and adds the platform's motion,
        /// only on the axis the platform moves along.
        /// </summary>
        private void HandlePlayerCollision(GameObject player)
        {
            Rigidbody playerRigidbody = player.GetComponent<Rigidbody>();

            if (playerRigidbody != null)
            {
                // Differentiate between platform velocity and player velocity
                Vector3 playerVelocity = playerRigidbody.linearVelocity - platformVelocity;

                // Apply the platform velocity
                switch (axis) {
                    case MovementAxis.Horizontal: 
                        playerRigidbody.linearVelocity = new Vector3(platformVelocity.x + playerVelocity.x, playerRigidbody.linearVelocity.y, platformVelocity.z + playerVelocity.z);
                        break;

                    case MovementAxis.Vertical: 
                        playerRigidbody.linearVelocity = new Vector3(playerRigidbody.linearVelocity.x, platformVelocity.y + playerVelocity.y, playerRigidbody.linearVelocity.z);
                        break;
                }
            }
        }
    }
}
