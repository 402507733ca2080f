/*
 * Gives the player a timed forward dash on an input action. Initialize subscribes to the action,
 * and a press starts the lunge. FixedUpdate then pushes the rigidbody along a direction captured
 * at the start until lungeDuration has passed. During the lunge, gravity is off and PlayerMovement
 * input is disabled; both are restored when it ends. A lunge is regained on the ground or through
 * the player-regain-lunge event.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace GARVILIX.TeamName
{
    public class ForwardLunge : MonoBehaviour
    {
        [SerializeField] private float force = 4.0f;
        [SerializeField] private float lungeDuration = 0.5f;

        [SerializeField] private AudioClip soundEffect;
        private AudioManager audioManager;
        private bool ableToLunge = true;
        private bool lunging = false;
        private PlayerMovement pm;
        private CameraEffect cameraEffect;

        [SerializeField] private Transform playerCameraRoot;
        [SerializeField] private Transform playerCapsule;
        [SerializeField] private Rigidbody rb;
        [Header("Camera FOV Settings")]
        [Tooltip("Field of view when lunging")]
        public float LungeFOV = 50.0f;
        [Tooltip("Speed of FOV transition")]
        public float FOVTransitionSpeed = 10.0f;


        // Grab player input action component
        InputAction inputAction;
        private float elapsedTime;
        private Vector3 direction;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
            audioManager = AudioManager.Instance;
            pm = GetComponent<PlayerMovement>();
            cameraEffect = GetComponent<CameraEffect>();
            // The listener is registered in Awake, so EventManager.Instance must exist before this
            // component wakes.
            EventManager.Instance.AddEventListener("player-regain-lunge", RegainLunge);
        }

        private void RegainLunge()
        {
            ableToLunge = true;
        }
        private void FixedUpdate()
        {
            // If grounded, player can lunge
            if (pm.grounded)
            {
                // Being grounded re-arms the lunge on every physics step, so ableToLunge stays
                // false only while airborne.
                ableToLunge = true;
            }

            // Lunge
            if (elapsedTime < lungeDuration)
            {
                elapsedTime += Time.fixedDeltaTime;

                rb.AddForce(direction * force, ForceMode.Force);
                // lunging is true in this branch during a lunge, so each step eases the FOV toward
                // LungeFOV.
                cameraEffect.UpdateFOV(lunging, LungeFOV, FOVTransitionSpeed);
            }
            else if (lunging)
            {
                // This branch runs once per lunge because it clears lunging. Passing false then
                // eases the FOV back toward defaultFOV.
                lunging = false;
                rb.useGravity = true;
                pm.InputEnableDisable(true);
                cameraEffect.UpdateFOV(lunging, LungeFOV, FOVTransitionSpeed);
            }
        }

        // Initialize player input actions
        public void Initialize(InputAction inputAction)
        {
            this.inputAction = inputAction;
            inputAction.performed += Perform_ForwardLunge;
        }

        private void OnDisable()
        {
            // This assumes Initialize has already been called, since inputAction is only assigned
            // there.
            inputAction.performed -= Perform_ForwardLunge;
        }

        // Grab retrieved input and lunge forward
        private void Perform_ForwardLunge(InputAction.CallbackContext cxt)
        {
            if (ableToLunge && !lunging) 
            {
                Lunge();
            }
        }
        private void Lunge()
        {
            
            audioManager.Play("SFX_Lunge");
            
            // The pitch comes from the camera root and the yaw from the capsule, so any roll on
            // either is ignored.
            var camPitch = playerCameraRoot.eulerAngles.x;
            var capsuleYaw = playerCapsule.eulerAngles.y;
            // eulerAngles reports angles from 0 to 360, so pitches above 180 are shifted into the
            // signed range; for example, 350 becomes -10, which is looking slightly up.
            if (camPitch > 180.0f)
                camPitch -= 360;

            // Clamping to plus or minus 80 degrees keeps the dash from pointing straight up or
            // down.
            camPitch = Mathf.Clamp(camPitch, -80, 80);
            var rotation = Quaternion.Euler(camPitch, capsuleYaw, 0);

            // The result is a unit vector that stays fixed for the whole lunge, even if the camera
            // moves meanwhile.
            direction = rotation * Vector3.forward;
            elapsedTime = 0.0f;
            
            // This call runs before lunging is set, so it still eases toward defaultFOV. The call
            // after the flags change eases toward LungeFOV.
            cameraEffect.UpdateFOV(lunging, LungeFOV, FOVTransitionSpeed);
            lunging = true;
            ableToLunge = false;
            rb.useGravity = false;
            // With gravity off, this zeroed vertical speed persists, so an earlier jump or fall
            // does not add to the dash.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0.0f, rb.linearVelocity.z);
            pm.InputEnableDisable(false);
            cameraEffect.UpdateFOV(lunging, LungeFOV, FOVTransitionSpeed);
        }
    }
}
