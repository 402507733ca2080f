/*
 * Bounces the player upward on entering a Trampoline trigger, and restores their double jump and
 * lunge through events. A 0.5 s cooldown after each bounce ignores repeat entries within that
 * time.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace GARVILIX.TeamName
{
    public class RealTrampoline : MonoBehaviour
    {
        [SerializeField] private float speed = 2.0f;
        [SerializeField] private AudioClip soundEffect;

        private Rigidbody rb;
        private AudioSource audioSource;

        private bool canTrampoline;
        private bool shouldTrampolineNextFrame;


        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
            audioSource = GetComponent<AudioSource>();
            canTrampoline = true;
        }
        private void OnTriggerEnter(Collider collide)
        {
            if (collide.CompareTag("Trampoline") && canTrampoline) 
            {
                Jump();
                EventManager.Instance.EmitEvent("player-regain-double-jump");
                // ForwardLunge listens for this event, so the player can lunge again in mid-air.
                EventManager.Instance.EmitEvent("player-regain-lunge");
            }
        }
        void Jump()
        {

            if (soundEffect != null)
            {
                audioSource.PlayOneShot(soundEffect);
            }
            // Clearing vertical speed first means a fall does not cancel part of the bounce.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0, rb.linearVelocity.z);

            // The impulse is speed upward; the default of 2 changes velocity by 2 divided by the
            // rigidbody's mass.
            rb.AddForce(new Vector3(0, speed, 0), ForceMode.Impulse);

            canTrampoline = false;
            // AllowTrampoline is called by name after 0.5 s of scaled time.
            Invoke("AllowTrampoline", 0.5f);

            
        }
        void AllowTrampoline()
        {
            canTrampoline = true;
        }
    }
}
