using UnityEngine;

public class RollingSpawner : MonoBehaviour
{
    [Header("Spawning Settings")]
    public GameObject rockPrefab;
    public GameObject logPrefab;
    public Transform spawnPoint;
    public Vector3 spawnDirection = Vector3.right; // Direction to roll in
    public float spawnInterval = 2f;

    public float moveSpeed = 5f;
    public float rollingTorque = 50f;
    public float rockTorqueMultiplier = 0.5f; // Rocks roll slower than logs
    public float lifetime = 10f;

    private float spawnTimer;

    /// <summary>
    /// The timer resets to zero rather than subtracting the interval, so overshoot is dropped and
    /// spawns run slightly slower than spawnInterval at low frame rates.
    /// </summary>
    void Update()
    {
        // Timer for spawning objects
        spawnTimer += Time.deltaTime;
        if (spawnTimer >= spawnInterval)
        {
            SpawnRollingObject();
            spawnTimer = 0f;
        }
    }

    /// <summary>
    /// If one prefab is null the other is always used; otherwise each is picked half the time,
    /// because the int upper bound of Random.Range is exclusive.
    /// </summary>
    void SpawnRollingObject()
    {
        // Randomly select between rock or log prefab
        GameObject prefabToSpawn = rockPrefab == null ? logPrefab : 
                                   (logPrefab == null ? rockPrefab : 
        (Random.Range(0, 2) == 0 ? rockPrefab : logPrefab));

        // Create the spawned object
        Quaternion spawnRotation = Quaternion.LookRotation(spawnDirection);

        // If the prefab is a log, adjust its orientation to roll forward correctly
        if (prefabToSpawn == logPrefab)
        {
            // Adds a 90° roll about spawnDirection, the forward axis, to logs only.
            spawnRotation *= Quaternion.Euler(0, 0, 90f); // Rotate log 90° on Z to align properly
        }

        GameObject rollingObject = Instantiate(prefabToSpawn, spawnPoint.position, spawnRotation);
        
        
        // Add or get the Rigidbody for movement
        Rigidbody rb = rollingObject.GetComponent<Rigidbody>();
        if (rb == null)
        {
            rb = rollingObject.AddComponent<Rigidbody>();
        }
        rb.useGravity = true;
        // Normalized, so speed is moveSpeed whatever the length of spawnDirection.
        rb.linearVelocity = spawnDirection.normalized * moveSpeed;
        rb.angularDamping = 0.05f; // Allows continuous rolling

        // Determine torque and roll direction based on object type
        Vector3 torqueDirection;

        if (prefabToSpawn == logPrefab)
        {
            // Logs roll forward correctly with rotated axis
            torqueDirection = rollingObject.transform.forward;
            // Impulse of rollingTorque about the log's forward axis, which the Z roll leaves along
            // spawnDirection.
            rb.AddTorque(torqueDirection * rollingTorque, ForceMode.Impulse);
        }
        else
        {
            // Rocks roll sideways, slower because of smaller size
            torqueDirection = Vector3.Cross(Vector3.up, spawnDirection).normalized;
            // The axis is horizontal and perpendicular to travel; defaults give 50 × 0.5 = 25. It
            // is zero if spawnDirection is vertical.
            rb.AddTorque(torqueDirection * (rollingTorque * rockTorqueMultiplier), ForceMode.Impulse);
        }
        
        // Auto-add a collider if needed
        if (rollingObject.GetComponent<Collider>() == null)
        {
            // Only when the prefab has no collider; direction 2 aligns the capsule with local Z.
            CapsuleCollider collider = rollingObject.AddComponent<CapsuleCollider>();
            collider.direction = 2; // Capsule Z-axis (horizontal roll for logs)
        }

        // Destroy the object after a set lifetime
        Destroy(rollingObject, lifetime);
    }
}
