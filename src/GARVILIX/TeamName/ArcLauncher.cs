using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
namespace GARVILIX.TeamName
{
    /// <summary>
    /// Turns the arc attack input into a katana swing plus a delayed projectile, at most once per
    /// cooldown window.
    /// </summary>
    public class ArcLauncher : MonoBehaviour
    {
        public FPVManager fpvManager;
        /// <summary>
        /// Starting at negative infinity makes the first attack pass the cooldown check at any
        /// Time.time.
        /// </summary>
        private float lastAttackTime = -Mathf.Infinity;  // Track the last attack time
        /// <summary>
        /// With a cooldown of 1.033 s, a press at t=2.0 blocks every press until t=3.033.
        /// </summary>
        private float attackCooldown = 1.033f;               // Cooldown in seconds

        [SerializeField] private GameObject projectilePrefab;  // Projectile prefab to spawn
        /// <summary>
        /// The projectile appears 0.1 s after the swing starts, so it leaves with the animation
        /// rather than before it.
        /// </summary>
        private float launchDelay = 0.1f;  // Delay between attack and projectile spawning (for animation sync)
        [SerializeField, Tooltip("The input to initiate the arc attack")] private InputAction ArcAttackInput;  // Input for initiating the arc attack

        // Enable and disable input actions when the component is enabled or disabled
        private void OnEnable()
        {
            if (ArcAttackInput != null)
            {
                // Subscribing on enable and unsubscribing on disable keeps the handler from being
                // added twice when the component is toggled.
                ArcAttackInput.performed += ArcAttack;
                ArcAttackInput.Enable();
            }
        }

        // Disable input actions when the component is disabled
        private void OnDisable()
        {
            if (ArcAttackInput != null)
            {
                ArcAttackInput.performed -= ArcAttack;
                ArcAttackInput.Disable();
            }
        }

        // Called when the attack input is triggered
        private void ArcAttack(InputAction.CallbackContext obj)
        {
            // Check for cooldown
            if (Time.time - lastAttackTime < attackCooldown) {
                Debug.Log("Arc attack is on cooldown!");
                return;  // Attack is ignored if still on cooldown
            }

            // Checked before the swing and cooldown update, so a missing prefab neither plays the
            // animation nor uses up the cooldown.
            if (projectilePrefab == null) {
                Debug.LogError("Projectile prefab is not assigned.");
                return;
            }

            // fpvManager must be assigned; there is no null check here.
            fpvManager.PerformKWHAttack();

            // Update the last attack time
            lastAttackTime = Time.time;

            // Start the coroutine to spawn the projectile after a delay
            StartCoroutine(SpawnProjectileAfterDelay());
        }

        // Coroutine to spawn the projectile after a short delay
        private IEnumerator SpawnProjectileAfterDelay()
        {
            // Wait for the specified delay before spawning the projectile
            yield return new WaitForSeconds(launchDelay);

            // Checked again because the prefab reference can change during the delay.
            if (projectilePrefab == null) {
                Debug.LogError("Projectile prefab is not assigned.");
                yield break;
            }
            
            // Direction of the projectile is based on this object's rotation
            Quaternion projectileRotation = transform.rotation * Quaternion.Euler(90, 0, 0);

            // Instantiate the projectile at this object's position
            Instantiate(projectilePrefab, transform.position, projectileRotation);
            
            Debug.Log("Arc projectile launched!");
        }

        void Update()
        {
        }
    }
}
