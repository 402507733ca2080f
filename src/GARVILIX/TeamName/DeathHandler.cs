/*
 * Turns the player's hazard and death-zone contacts into game events, and reloads the scene when a
 * death or respawn event arrives. Trigger and collision contacts pass through the same checks. A
 * Hazard tag emits damage-taken and opens a short invincibility window. A Death tag emits
 * gameover.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARVILIX.TeamName
{
    public class DeathHandler : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            EventManager.Instance.AddEventListener("death", Death);
            // Both events are registered in Start, so EventManager.Instance must already exist by
            // then.
            EventManager.Instance.AddEventListener("respawn", Death);
        }
        [SerializeField]
        private float invincibilityTimer=0.5f;
        private bool isInvincibile = false;

        private void OnTriggerEnter(Collider col)
        {
            // A Hazard contact during the invincibility window falls through to the Death check,
            // which a Hazard-tagged object fails, so the contact is ignored.
            if(col.gameObject.CompareTag("Hazard")&& !isInvincibile)
            {
                EventManager.Instance.EmitEvent("damage-taken");
                isInvincibile = true;
                // Invoke calls ResetInvincibility by name after invincibilityTimer seconds of
                // scaled time (0.5 s by default). Trigger and collision contacts share this flag,
                // so they share one window.
                Invoke("ResetInvincibility", invincibilityTimer);
            }
            else if(col.gameObject.CompareTag("Death"))
            {
                EventManager.Instance.EmitEvent("gameover");
            }
            
        }
        private void OnCollisionEnter(Collision col)
        {
            if(col.gameObject.CompareTag("Hazard") && !isInvincibile)
            {
                EventManager.Instance.EmitEvent("damage-taken");
                isInvincibile = true;
                Invoke("ResetInvincibility", invincibilityTimer);
            }
            else if(col.gameObject.CompareTag("Death"))
            {
                EventManager.Instance.EmitEvent("gameover");
            }
            
        }
        private void ResetInvincibility()
        {
            isInvincibile = false;
        }
        /// <summary>
        /// Reloads the active scene by name, on the "death" event raised by the restart button
        /// and on "respawn".
        /// </summary>
        private void Death()
        {
           Debug.Log("You died");
            Debug.Log(SceneManager.GetActiveScene().name);
            // This is a single-mode load, so every other loaded scene is unloaded and only the
            // active scene is loaded again.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
