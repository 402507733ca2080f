/*
 * Moves a Rigidbody player from input, with ground drag, a horizontal speed cap, coyote time, a
 * ground jump plus one air jump, footstep audio and a ballistic launch toward a point. Update
 * reads the ground ray, caps speed and handles input. FixedUpdate applies the movement force and
 * counts down coyote frames. In the jumps counter, 2 means the ground jump is still available and
 * 1 means only the doubleJumpForce jump is left. The "player-regain-double-jump" event and
 * JumpToPosition let other code change this state from outside.
 */
using UnityEngine;
using StarterAssets;
using GARVILIX.TeamName;

public class PlayerMovement : MonoBehaviour
{
    private int jumps;
    public int maxCoyoteFrames = 5;
    /// <summary>
    /// Counts down once per FixedUpdate and is refilled while grounded. grounded stays true while
    /// it is zero or more, so the player still counts as grounded for about maxCoyoteFrames physics
    /// steps after leaving the ground.
    /// </summary>
    public int coyoteFrames;
    [Header("Movement")]
    public float currentSpeed;
    public float moveSpeed;
    public float sprintSpeed;
    public float groundDrag;

    public float jumpForce;
    public float doubleJumpForce;
    public float jumpCooldown;
    public bool grounded;
    private bool readyToJump = true;

    public float airMultiplier;
    private readonly float acceleration = 10f;
    [Header("Ground Check")]
    public Transform orientation;
    public LayerMask whatIsGround;
    private Vector2 moveInput;
    private Vector3 moveDirection;
    private float footstepInterval = 0.5f;
    private float footstepTimer;

    Rigidbody rb;
    StarterAssetsInputs input;
    private CameraEffect cameraEffect;
    AudioManager audioManager;
    bool jumpPrev;

    [Header("Camera FOV Settings")]
    [Tooltip("Field of view when sprinting")]
    public float SprintFOV = 45f;
    [Tooltip("Speed of FOV transition")]
    public float FOVTransitionSpeed = 5f;

    bool inputEnabled = true;

    public bool infiniteJumps;

    [Header("Grappling")]
    public bool activeGrapple;
    public bool swinging;
    private float manualDamping;
    public float grappleFov = 95f;
    private bool enableMovementOnNextTouch;
    private Vector3 velocityToSet;

    private void MyInput()
    {
        moveInput = input.move;
        // Once coyote time runs out with the ground jump unused, jumps drops to 1 so the next jump
        // uses doubleJumpForce.
        if (coyoteFrames <= 0 && jumps == 2)jumps = 1;
        // The ground jump fires even while the button is held, but the air jump needs a fresh
        // press (jumpPrev false). Holding jump therefore never spends both jumps.
        if (input.jump && readyToJump && (jumps == 2 || (jumps > 0 && !jumpPrev)))
        {
            Jump();
            readyToJump = false;
            Invoke(nameof(ResetJump), jumpCooldown);
        }
        jumpPrev = input.jump;
    }
    private void MovePlayer()
    {
        moveDirection = orientation.forward * moveInput.y + orientation.right * moveInput.x;
        if (grounded)
        {
            rb.AddForce(acceleration * currentSpeed * moveDirection.normalized, ForceMode.Force);
        }
        else rb.AddForce(acceleration * airMultiplier * currentSpeed * moveDirection.normalized, ForceMode.Force);
    }
    private void Start()
    {
        coyoteFrames = maxCoyoteFrames;
        transform.position = CheckpointManager.Instance.GivePosition();
        input = GetComponent<StarterAssetsInputs>();
        rb = GetComponent<Rigidbody>();
        cameraEffect = GetComponent<CameraEffect>();

        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;

        audioManager = AudioManager.Instance;

        EventManager.Instance.AddEventListener("player-regain-double-jump", RegainDoubleJump);
    }
    private void Update()
    {
        bool isGrounded = Physics.Raycast(transform.position, Vector3.down, 1.2f, whatIsGround);
        if (infiniteJumps) jumps = 2;
        // readyToJump blocks the refill during the jump cooldown. Without it, the ray still
        // touching the ground just after takeoff would restore the ground jump.
        if (isGrounded && readyToJump)
        {
            jumps = 2;
            coyoteFrames = maxCoyoteFrames;
        }
        
        grounded = isGrounded || coyoteFrames >= 0;
        // Drag applies only when the ray hits ground and no grapple is active, so airborne and
        // launched motion keeps its momentum.
        rb.linearDamping = isGrounded && !activeGrapple ? groundDrag : 0f;
        SpeedControl();
        if (inputEnabled)
        {
            cameraEffect.UpdateFOV(input.sprint, SprintFOV, FOVTransitionSpeed);
            MyInput();
            HandleFootsteps();
        }
    }

    private void RegainDoubleJump()
    {
        // Puts the player in an airborne state with only the air jump left and clears the
        // cooldown, so a jump can follow at once.
        coyoteFrames = 0;
        grounded = false;
        jumps = 1;
        readyToJump = true;
    }
    private void FixedUpdate()
    {
        MovePlayer();
        coyoteFrames--;
    }

    private void SpeedControl()
    {
        currentSpeed = input.sprint ? sprintSpeed : moveSpeed;

        Vector3 velocity = new(rb.linearVelocity.x, 0f, rb.linearVelocity.z);

        // Only horizontal speed is capped and vertical velocity is kept. During a grapple the cap
        // is skipped so the launch velocity survives.
        if (!activeGrapple && velocity.magnitude > currentSpeed)
        {
            Vector3 limitedVelocity = velocity.normalized * currentSpeed;
            rb.linearVelocity = new Vector3(limitedVelocity.x, rb.linearVelocity.y, limitedVelocity.z);
        }
    }

    private void Jump()
    {
        // Clearing vertical velocity first gives the impulse the same rise whether the player was
        // falling or rising.
        rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0f, rb.linearVelocity.z);
        rb.AddForce(transform.up * (jumps == 2 ? jumpForce : doubleJumpForce), ForceMode.Impulse);
        jumps--;
    }

    private void ResetJump() => readyToJump = true;

    public void InputEnableDisable(bool isEnabled)
    {
        inputEnabled = isEnabled;
        // FixedUpdate still calls MovePlayer while input is off, so moveInput is cleared to stop
        // the last input from pushing the player.
        if (!isEnabled) moveInput = Vector2.zero;
    }
    public void JumpToPosition(Vector3 targetPosition, float trajectoryHeight)
    {
        activeGrapple = true;
        velocityToSet = CalculateJumpVelocity(transform.position, targetPosition, trajectoryHeight);
        // The velocity is applied 0.1 s later. activeGrapple clears on the next touch, or after
        // 3 s at the latest.
        Invoke(nameof(SetVelocity), 0.1f);
        Invoke(nameof(ResetRestrictions), 3f);
    }
    private void SetVelocity()
    {
        enableMovementOnNextTouch = true;
        rb.linearVelocity = velocityToSet;
    }

    public void ResetRestrictions()
    {
        activeGrapple = false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (enableMovementOnNextTouch)
        {
            enableMovementOnNextTouch = false;
            ResetRestrictions();
        }
    }
    /// <summary>
    /// Returns the launch velocity that peaks trajectoryHeight above startPoint and then lands on
    /// endPoint. Vertical speed is sqrt(-2gh), flight time is sqrt(-2h/g) + sqrt(2(dy-h)/g), and
    /// the horizontal displacement is divided by that time. With g -9.81, h 2, dy 0 and 10 m
    /// horizontal, vy is 6.26, the time is 1.28 s and the horizontal speed is 7.83.
    /// trajectoryHeight must be at least dy, or the second root is NaN.
    /// </summary>
    public Vector3 CalculateJumpVelocity(Vector3 startPoint, Vector3 endPoint, float trajectoryHeight)
    {
        float gravity = Physics.gravity.y;
        float displacementY = endPoint.y - startPoint.y;
        Vector3 displacementXZ = new Vector3(endPoint.x - startPoint.x, 0f, endPoint.z - startPoint.z);

        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * trajectoryHeight);
        
        return displacementXZ / (Mathf.Sqrt(-2 * trajectoryHeight / gravity) + Mathf.Sqrt(2 * (displacementY-trajectoryHeight) / gravity)) + velocityY;
    }

    private void HandleFootsteps()
    {
        Vector2 horizontalVelocity = new(rb.linearVelocity.x, rb.linearVelocity.z);
        if (grounded && horizontalVelocity.magnitude > 0.1f)
        {
            footstepTimer -= Time.deltaTime;

            // Sprinting raises the pitch to 1.6 and shortens the step interval to 0.5 / 1.6 =
            // 0.3125 s.
            float pitch = input.sprint ? 1.6f : 1f;
            audioManager.UpdatePitch("SFX_Footsteps", pitch);

            if (footstepTimer <= 0f)
            {
                if (!audioManager.IsPlaying("SFX_Footsteps"))
                {
                    audioManager.Play("SFX_Footsteps");
                }
                footstepTimer = footstepInterval / pitch;
            }
        }
        else
        {
            // Being airborne or moving slower than 0.1 stops the sound and zeroes the timer, so
            // the next step plays immediately.
            if (audioManager.IsPlaying("SFX_Footsteps"))
            {
                audioManager.Stop("SFX_Footsteps");
            }
            footstepTimer = 0f;
        }
    }
}
