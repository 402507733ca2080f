/*
 * Drives the first-person weapon models. Start caches each model's Animator and local pose. Each
 * attack method plays an animation state and starts a coroutine. Once the animation ends, that
 * coroutine restores both models' poses, returns the hand model to idle and hides the bare katana.
 * Start must run before either attack is called, because the cached Animators are null until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace GARVILIX.TeamName
{
    public class FPVManager : MonoBehaviour
    {
        // Katana
        public GameObject KatanaObject;
        private Animator KatanaAnimator;
        public Vector3 KatanaPosition;
        public Quaternion KatanaRotation;

        // KatanaWithHand
        public GameObject KatanaWithHandObject;
        private Animator KatanaWithHandAnimator;
        public Vector3 KatanaWithHandPosition;
        public Quaternion KatanaWithHandRotation;

        // Right Hand
        public GameObject RightHandObject;

        // GrapplingHook
        public GameObject GrapplingHookPrefab;

        // Start is called before the first frame update
        void Start()
        {        
            // The local pose captured here is the rest pose that DisableAndResetAfterAnimation
            // restores after every attack.
            KatanaAnimator = KatanaObject.GetComponent<Animator>();
            KatanaPosition = KatanaObject.transform.localPosition;
            KatanaRotation = KatanaObject.transform.localRotation;

            KatanaWithHandAnimator = KatanaWithHandObject.GetComponent<Animator>();
            KatanaWithHandPosition = KatanaWithHandObject.transform.localPosition;
            KatanaWithHandRotation = KatanaWithHandObject.transform.localRotation;
        }

        public void PerformKatanaAttack() {
            Debug.Log("Performing katana attack");
            KatanaObject.SetActive(true);
            KatanaAnimator.Play("Katana_Attack");
            StartCoroutine(DisableAndResetAfterAnimation(KatanaAnimator));
        }

        public void PerformKWHAttack() {
            Debug.Log("Performing KWH attack");
            KatanaWithHandAnimator.Play("Attack");
            StartCoroutine(DisableAndResetAfterAnimation(KatanaWithHandAnimator));
        }

        IEnumerator DisableAndResetAfterAnimation(Animator animator)
        {
            // Play takes effect on the next animation update, so wait a frame, then for the
            // duration of the attack's animation
            yield return null;
            // The length comes from layer 0 of whichever Animator was passed, so it is the attack
            // state's length once the switch has happened. The reset below still applies to both
            // models, whichever one attacked.
            yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);

            KatanaObject.transform.localPosition = KatanaPosition;
            KatanaObject.transform.localRotation = KatanaRotation;

            KatanaWithHandObject.transform.localPosition = KatanaWithHandPosition;
            KatanaWithHandObject.transform.localRotation = KatanaWithHandRotation;

            KatanaWithHandAnimator.Play("KWHidle");

            KatanaObject.SetActive(false);
        }
    }
}
