using UnityEngine;

/// <summary>
/// Cycle is a 1 s pause at the bottom, a rise at riseSpeed, then a fall at bangSpeed. With the
/// defaults, rising to 60° takes 6 s and falling takes 0.4 s.
/// </summary>
public class HammerBehavior : MonoBehaviour
{
    [SerializeField] 
    private float maxRotationAngle = 60f; // Maximum rotation angle in the Z-axis

    [SerializeField] 
    private float riseSpeed = 10f; // Speed of rising

    [SerializeField] 
    private GameObject objectToMakeSafe; // Object to remove hazard tag

    [SerializeField] 
    private float bangSpeed = 150f; // Speed of banging down

    /// <summary>
    /// Stays within 0 to maxRotationAngle. It is applied as negative Z, so a larger angle rotates
    /// toward negative Z.
    /// </summary>
    private float currentAngle = 0f; // Current rotation angle
    private bool rising = true; // Tracks whether the hammer is rising or falling
    private float pauseTimer = 1f; // Timer for pausing at the top
    /// <summary>
    /// Starts paused, so the first rise begins after 1 s, and objectToMakeSafe keeps its scene tag
    /// until then.
    /// </summary>
    private bool paused = true; // Whether the hammer is currently paused

    private GARVILIX.TeamName.AudioManager audioManager;

    void Start()
    {
        audioManager = GARVILIX.TeamName.AudioManager.Instance;
    }

    void Update()
    {
        if (paused)
        {
            pauseTimer -= Time.deltaTime;
            if (pauseTimer <= 0f)
            {
                // Untagged for the whole rise.
                objectToMakeSafe.tag = "Untagged";
                paused = false;
                rising = true; // Resume rising after the pause
            }
            return; // Skip the rest of the update while paused
        }

        if (rising)
        {
            // Move upward
            currentAngle += riseSpeed * Time.deltaTime;

            if (currentAngle >= maxRotationAngle)
            {
                // Tagged Hazard from the top, through the fall and the pause at the bottom.
                objectToMakeSafe.tag = "Hazard";
                currentAngle = maxRotationAngle;
                rising = false; // Start falling
            }

        }
        else
        {
            // Move downward
            currentAngle -= bangSpeed * Time.deltaTime;

            if (currentAngle <= 0f)
            {
                currentAngle = 0f;
                rising = true;
                pauseTimer = 1f; // Pause for 1 second at the bottom
                paused = true;
            }

        }

        // Apply the rotation only on the Z-axis
        transform.localRotation = Quaternion.Euler(0, 0, -currentAngle);
    }
}
