using UnityEngine;

/// <summary>
/// Z swing is initialZRotation ± swingAngle; at swingSpeed 2, one full back-and-forth takes 2π/2 ≈
/// 3.14 s. Local X and Y rotation are reset to zero each frame.
/// </summary>
public class AxeSwing : MonoBehaviour
{
    [SerializeField] private float swingAngle = 30f; // Maximum swing angle in degrees
    [SerializeField] private float swingSpeed = 2f; // Swing speed multiplier
    [SerializeField] private AudioSource audioSource;
    private float initialZRotation;
    private GARVILIX.TeamName.AudioManager audioManager;

    private bool isSwinging;

    void Start()
    {
        initialZRotation = transform.localEulerAngles.z; // Store the initial Z rotation
        audioManager = GARVILIX.TeamName.AudioManager.Instance;
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Calculate swing angle using Mathf.Sin for smooth oscillation
        float swing = initialZRotation + Mathf.Sin(Time.time * swingSpeed) * swingAngle;

        // Apply the swinging rotation
        transform.localRotation = Quaternion.Euler(0, 0, swing);

        // isSwinging is set near either extreme and cleared near the centre; between the two
        // thresholds it keeps its previous value.
        if (Mathf.Abs(Mathf.Sin(Time.time * swingSpeed)) > 0.99f && !isSwinging)
        {
            isSwinging = true;
        }
        else if (Mathf.Abs(Mathf.Sin(Time.time * swingSpeed)) < 0.1f)
        {
            isSwinging = false;
        }
    }
}
