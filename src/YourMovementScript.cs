/*
 * Zeroes the assigned rigidbody's velocity every frame while freeze is set.
 */
using UnityEngine;

public class YourMovementScript : MonoBehaviour
{
    public Rigidbody rb;

    public bool freeze;

    private void Update()
    {
        if (freeze)
        {
            rb.linearVelocity = Vector3.zero;
        }
    }
}
