/*
 * Gives the player an upward impulse and starts the transition animation each time a scene other
 * than LevelTemplate loads. Subscribing in Awake and unsubscribing in OnDestroy ties the handler
 * to this object's life.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARVILIX.TeamName
{
    public class InitialJump : MonoBehaviour
    {
        [SerializeField]
        private float forceAmount = 6f;
        [SerializeField]
        private Animator transition;

        private Rigidbody rb;






        void Awake()
        {
            rb = GetComponent<Rigidbody>();

            SceneManager.sceneLoaded += SceneLoaded;
        }


        void OnDestroy()
        {
            SceneManager.sceneLoaded -= SceneLoaded;
        }

        private void SceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if(scene.name != "LevelTemplate")
            {
                PlayerInitialJump();
            }
        }



        private void PlayerInitialJump()
        {
            transition.SetTrigger("Start");

            // The current horizontal velocity is reused as the impulse's x and z, so it adds a
            // horizontal push as well as forceAmount upward.
            rb.AddForce(new Vector3(rb.linearVelocity.x, forceAmount , rb.linearVelocity.z), ForceMode.Impulse);
        }
    }
}
