/*
 * Launches the player upward on touching a LevelTransition trigger, then moves them into the next
 * level. A coroutine waits until upward speed drops to 0.2 or less and plays the Start animation.
 * It then unloads every loaded scene except LevelTemplate, loads the next build index additively,
 * and makes that scene active. Finally, the player is snapped to the Spawn-tagged object and held
 * kinematic briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARVILIX.TeamName
{
    public class LevelTransitionJump : MonoBehaviour
    {
        [SerializeField] private float speed = 1000f;
        [SerializeField] private AudioClip soundEffect;

        private Rigidbody rb;
        private AudioSource audioSource;
        [SerializeField]
        private Animator transition;
        private bool isTransitioning;
        private PlayerMovement playerMovement;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
            audioSource = GetComponent<AudioSource>();
            playerMovement = GetComponent<PlayerMovement>();
        }

        private void OnTriggerEnter(Collider collide)
        {
            if (collide.CompareTag("LevelTransition"))
            {
                Jump();
            }
        }

        void Jump()
        {
            if (soundEffect != null)
            {
                audioSource.PlayOneShot(soundEffect);
            }
            // Vertical velocity is cleared so the impulse alone sets the launch, whatever the
            // player's prior fall.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0, rb.linearVelocity.z);

            // The impulse is speed*10 upward; the default of 1000 gives 10000, and the resulting
            // velocity change is that divided by the rigidbody's mass.
            rb.AddForce(new Vector3(0, speed * 10, 0), ForceMode.Impulse);
            // isTransitioning keeps repeat triggers from starting a second transition while one
            // runs.
            if (!isTransitioning)
            {
                isTransitioning = true;
                StartCoroutine(Transition());
            }
            
        }
        IEnumerator Transition() {
            // Upward speed is polled each frame so the fade starts near the top of the jump.
            while(rb.linearVelocity.y > 0.2f) {
                yield return null;
            }
            transition.SetTrigger("Start");
            yield return new WaitForSeconds(1f);
            // The scene count is taken before any unload, so the loop below covers the scenes that
            // are loaded at this point.
            int sceneNum = SceneManager.sceneCount;
            int sceneIndex = SceneManager.GetActiveScene().buildIndex;
            // The index wraps to build index 0 after the last scene; for example, index 4 out of 5
            // build scenes goes to 0.
            int nextInd = (sceneIndex + 1) % SceneManager.sceneCountInBuildSettings;

            // Counts down so an unload doesn't shift the scenes still to visit; every loaded
            // scene but LevelTemplate goes.
            for (int i = sceneNum - 1; i >= 0; i--) {
                Scene scene = SceneManager.GetSceneAt(i);

                if (scene.name != "LevelTemplate") {
                    yield return SceneManager.UnloadSceneAsync(scene);
                }
            }
            // The load is additive, so LevelTemplate stays loaded alongside the new level.
            AsyncOperation asyncOp  = SceneManager.LoadSceneAsync(nextInd, LoadSceneMode.Additive);

            while (!asyncOp.isDone) {
                yield return null;
            }

            Scene nextScene = SceneManager.GetSceneByBuildIndex(nextInd);
            Debug.Log(nextScene);
            // Making the new level active means GetActiveScene, used by the reload code and by the
            // next transition's index, refers to it.
            SceneManager.SetActiveScene(nextScene);
            transition.SetTrigger("End");
            // This starts only after the new scene has loaded, so FindWithTag can see its Spawn
            // object.
            StartCoroutine(FindSpawnReset());
            isTransitioning = false;
        }

        IEnumerator FindSpawnReset() {
            GameObject spawnPoint = GameObject.FindWithTag("Spawn");
            // The body is made kinematic with zero velocity so the teleport carries no leftover
            // momentum. If there is no Spawn object, the player stays in place.
            rb.isKinematic = true;
            rb.linearVelocity = Vector3.zero;
            if(spawnPoint != null) {
                transform.SetPositionAndRotation(spawnPoint.transform.position, spawnPoint.transform.rotation);
            }
            yield return new WaitForSeconds(0.2f);
            // After 0.2 s of scaled time, physics resumes from the spawn pose.
            rb.isKinematic = false;
        }
    }
}
