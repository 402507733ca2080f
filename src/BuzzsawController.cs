using UnityEngine;

public class BuzzsawController : MonoBehaviour
{
    [Header("Spinning Settings")]
    public float spinSpeed = 360f;

    [Header("Movement Settings")]
    public float moveDistance = 3f;
    public float moveSpeed = 2f;

    private int direction = 1;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;

        // Starts the shared saw loop once per saw, on Start.
        GARVILIX.TeamName.AudioManager.Instance.UpdateLoop("SFX_Saws", true);
    }

    /// <summary>
    /// Moves along world X regardless of rotation and reverses once beyond moveDistance from start,
    /// so it may overshoot by one frame's step.
    /// </summary>
    void Update()
    {
        // Spin the Buzzsaw
        transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime, Space.Self);

        // Move along the X-axis
        transform.position += Vector3.right * moveSpeed * Time.deltaTime * direction;

        // Check if the Buzzsaw has reached either end of its range
        if (Mathf.Abs(transform.position.x - startPosition.x) >= moveDistance)
        {
            direction = transform.position.x > startPosition.x ? -1 : 1; // Head back toward the start
        }
    }
}
