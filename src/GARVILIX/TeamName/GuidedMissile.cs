using JetBrains.Annotations;
using UnityEngine;

namespace GARVILIX.TeamName {
    /// <summary>
    /// A missile that steers toward the player until it is within stopTrackingDistance, then flies
    /// straight on.
    /// </summary>
    public class GuidedMissile : MonoBehaviour
    {
        [Range(0, 10)][SerializeField] private float speed = 5f;         // Speed of the missile
        /// <summary>
        /// turnSpeed is in radians per second; at 1 it turns at most 0.02 rad per 0.02 s step.
        /// </summary>
        [Range(0, 1)][SerializeField] private float turnSpeed = 1f;      // Speed of the missile turn to player
        [SerializeField] private float maxLifeTime = 15f;                // Life time of missile
        [SerializeField] private float stopTrackingDistance = 10f;       // Distance from player that missile will stop tracking player
        private float maxRange = 500f;
        [SerializeField] private GameObject explotion_FX;                // explosion effect prefab
        
        private bool isTracking = true;                         // indicates if missile is tracking player or not
        private Transform target;                                   // player (target)
        private Transform missileLauncher;
        private Rigidbody rb;                                       // reference to ridgidbody of missle

        // Start is called before the first frame update
        void Start()
        {
            rb = GetComponent<Rigidbody>();
            // There must be objects tagged Player and MissileLauncher when the missile starts, or
            // Start throws.
            target = GameObject.FindWithTag("Player").transform;
            missileLauncher = GameObject.FindWithTag("MissileLauncher").transform;
        }

        void FixedUpdate()
        {
            
            if (target != null)
            {   
                if (Vector3.Distance(transform.position, target.position) <= stopTrackingDistance)
                {
                    // Once the missile is close, tracking stays off for good, so the missile can
                    // be dodged after it commits.
                    isTracking = false;
                }
                   
                // direction from missile to target
                Vector3 direction;
                if (isTracking)
                {
                    direction = (target.position - transform.position).normalized;
                    transform.up = Vector3.RotateTowards(transform.up, direction, turnSpeed * Time.fixedDeltaTime, 0);
                }
                else
                {
                    direction = transform.up;
                }

                // Velocity is set every step along the nose, so turning the missile changes its
                // path straight away.
                rb.linearVelocity = transform.up * speed;
            } 
        }

        void OnTriggerEnter(Collider other)
        {
            // Colliders tagged NonPhysical are passed through with no explosion.
            if (other.CompareTag("NonPhysical")) {
                return;
            }
            
            // The effect plays on every hit that is not NonPhysical, including the launcher, which
            // is not destroyed.
            Explosion_FX();

            // destroy if the missile hit the player
            if (other.CompareTag("Player"))
            {
                Debug.Log("Player hit by missile");
                Destroy(gameObject);
                return;
            }

            // destroy if the missile hit the ground
            if (!other.CompareTag("MissileLauncher")) {
                Debug.Log("Missile hit ground");
                Destroy(gameObject);
            }
        }

        void Update()
        {
            // destroy the missile after a certain time
            maxLifeTime -= Time.deltaTime;
            // Each missile has a life limit, so it is removed even if it never hits anything.
            if (maxLifeTime <= 0)
            {
                Explosion_FX();
                Destroy(gameObject);
            }
        }

        void Explosion_FX()
        {
            if (explotion_FX != null)
                {
                    if(missileLauncher != null){
                        // The effect is parented to the launcher and removed after 2 s, so it
                        // outlives the missile.
                        Destroy(Instantiate(explotion_FX, transform.position, Quaternion.identity, parent: missileLauncher), 2);
                    }else{
                        Debug.LogWarning("Missing Missile Launcher Game Object");
                    }
                }
                else
                {
                    Debug.LogWarning("Missing Explosion FX");
                }
        }
    }
    
}
