using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Fires a pair of missiles on Start, then another pair every spawningTime while the player
    /// is inside the trigger.
    /// </summary>
    public class MissileSpawnerTest : MonoBehaviour {

        [SerializeField]
        public GameObject missilePrefab;
        [SerializeField]
        public float spawningTime;
        
        private AudioManager audioManager;
        private bool isPlayerHere;
        private float currentTime;

        // Start is called before the first frame update
        void Start()
        {
            audioManager = AudioManager.Instance;

            // The countdown starts full, so the first timed call comes spawningTime seconds after
            // the player enters.
            currentTime = spawningTime;
            SpawnMissile();
        }

        public void SpawnMissile()
        {
            // The pair starts 4 units above and 1 forward of the spawner, 0.75 to each side of it.
            Vector3 missilePos = transform.position;
            missilePos.y = missilePos.y + 4;
            missilePos.z = missilePos.z + 1;
            // launch missile
            Instantiate(missilePrefab, new Vector3(missilePos.x + 0.75f,missilePos.y,missilePos.z), Quaternion.Euler(90,0,0));
            Instantiate(missilePrefab, new Vector3(missilePos.x - 0.75f,missilePos.y,missilePos.z), Quaternion.Euler(90,0,0));
            // AudioManager.Instance must already exist when Start runs.
            audioManager.Play("SFX_MissileSound");
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.CompareTag("Player")) {
                isPlayerHere = true;
            }
        }
        private void OnTriggerExit(Collider collider)
        {
            if (collider.CompareTag("Player")) {
                isPlayerHere = false;
            }
        }

        // Update is called once per frame
        void Update() {
            if (isPlayerHere) {
                // The timer only runs while the player is inside the trigger, so it pauses on exit
                // instead of resetting.
                currentTime -= Time.deltaTime;
                if (currentTime < 0) {
                    SpawnMissile();
                    currentTime = spawningTime;
                }
            }
        }
    }
}
