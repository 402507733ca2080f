/*
 * Moves the object back and forth in a straight line between where it started and a point
 * moveDistance units along moveVector, at moveSpeed units per second. Both endpoints are fixed in
 * Start, so changing moveVector or moveDistance afterwards does not shift the path.
 */
using UnityEngine;

public class LaserMovement : MonoBehaviour
{
    private Vector3 initialPosition;
    private Vector3 targetPosition;

    [SerializeField]
    private float moveDistance = 10f;

    [SerializeField]
    private float moveSpeed = 2f;

    private bool moveTowards = true;

    [SerializeField]
    private Vector3 moveVector;  // Exposed Vector3 variable for direction control
    
    private GARVILIX.TeamName.AudioManager audioManager;

    void Start()
    {
        initialPosition = transform.position;
        // moveVector is not normalized, so a length of 2 with moveDistance 10 puts the target 20
        // units away.
        targetPosition = initialPosition + moveVector * moveDistance;
        audioManager = GARVILIX.TeamName.AudioManager.Instance;
    }

    void Update()
    {

        if (moveTowards)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, targetPosition) < 0.01f)
            {
                moveTowards = false;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, initialPosition, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, initialPosition) < 0.01f)
            {
                moveTowards = true;
            }
        }
    }
}
