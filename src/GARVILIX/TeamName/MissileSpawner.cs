/*
 * Fires missiles while the player stands in this trigger. While the player is inside, Update turns
 * missileBase toward them on the horizontal plane and spawns a missile whenever the countdown
 * drops below zero. Each missile takes the next offset in a rotating list, scaled and parented to
 * this object, and a sound plays through the AudioManager singleton. Start must find a
 * Player-tagged object and the AudioManager before Update runs.
 */
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class MissileSpawner : MonoBehaviour
    {
        [SerializeField]
        public GameObject missilePrefab;
        [SerializeField]
        public Transform missileBase;
        [SerializeField]
        public float rotationSpeed = 2f;
        [SerializeField]
        public float spawningTime;
        [SerializeField]
        private Vector3[] spawnOffsets = new Vector3[]
        {
            new Vector3(0.3f, 3.2f, 0.6f),
            new Vector3(-0.3f, 3.2f, 0.6f),
            new Vector3(0.3f, 2.55f, 0.6f),
            new Vector3(-0.3f, 2.55f, 0.6f)
        };
        [SerializeField]
        private float scale = 0.5f;
        private AudioManager audioManager;
        
        private Transform player;
        private bool isPlayerHere;
        private float currentTime;
        private int currentSpawnIndex = 0;

        void Start()
        {
            audioManager = AudioManager.Instance;

            player = GameObject.FindWithTag("Player").transform;

            currentTime = spawningTime; 
        }

        void Update()
        {
            // The countdown keeps running while the player is away, so on their return a missile
            // fires at once if spawningTime has already passed.
            currentTime -= Time.deltaTime;
            if (isPlayerHere)
            {
                RotateMissileBase();
                if (currentTime < 0)
                {
                    SpawnMissile();
                    currentTime = spawningTime;
                }
            }
        }

        public void SpawnMissile()
        {
            // For example, offset (0.3, 3.2, 0.6) with scale 0.5 places the missile at (0.15, 1.6,
            // 0.3) from this object on world axes, regardless of this object's rotation.
            Vector3 spawnPosition = transform.position + spawnOffsets[currentSpawnIndex] * scale;

            // Makes a debug message in the console that says the current positions/offsets used. Pretty helpful if we are having problems with the missiles not spawning where we want.
            Debug.Log($"Missile Spawning at: {spawnPosition}, Offset Used: {spawnOffsets[currentSpawnIndex]}");
            
            // The extra 90 degrees about x turns the missile's up axis, which GuidedMissile flies
            // along, to point along missileBase's forward.
            Quaternion rotation = missileBase.rotation * Quaternion.Euler(90, 0, 0);
            Instantiate(missilePrefab, spawnPosition, rotation, transform);
            audioManager.Play("SFX_MissileSound");

            // cycle through spawn offsets to produce variation
            currentSpawnIndex = (currentSpawnIndex + 1) % spawnOffsets.Length;
        }


        private void OnTriggerEnter(Collider collider)
        {
            Debug.Log("some collider entered a trigger");
            Debug.Log(collider.tag);
            if (collider.CompareTag("Player")) {
                isPlayerHere = true;
            }
        }
        private void OnTriggerExit(Collider collider)
        {
            Debug.Log("some collider entered a trigger");
            if (collider.CompareTag("Player")) {
                isPlayerHere = false;
            }
        }

        private void RotateMissileBase()
        {
            if (player == null || missileBase == null) {
                return;
            }

            Vector3 direction = player.position - missileBase.position;
            direction.y = 0;  // Keep rotation only on horizontal plane

            Quaternion targetRotation = Quaternion.LookRotation(direction);
            // Slerp by rotationSpeed times deltaTime covers a fraction of the remaining angle each
            // frame, so the turn eases out as it nears the player.
            missileBase.rotation = Quaternion.Slerp(missileBase.rotation, targetRotation, rotationSpeed * Time.deltaTime);
        }

        public Transform GetTransform()
        {
            return transform;
        }
    }
}
