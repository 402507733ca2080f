using UnityEngine;

public class FollowWithOffset : MonoBehaviour
{
    [SerializeField] private Transform target; // The object to follow
    [SerializeField] private Vector3 offset; // Offset to apply from the target

    /// <summary>
    /// The offset is in world space and does not rotate with the target; target must be assigned.
    /// </summary>
    void Update()
    {
        // Update the position of this object to be the target's position plus the offset
        transform.position = target.position + offset;
    }
}
