/*
 * Swaps the physics material on a Player-tagged object's collider to slipperyMaterial when it
 * touches this surface, and to normalMaterial when it stops touching.
 */
using UnityEngine;

public class SlipperySurface : MonoBehaviour
{
    public PhysicsMaterial slipperyMaterial; // The low-friction material
    public PhysicsMaterial normalMaterial;  // The default player material
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // GetComponent returns only one Collider, so any other colliders on the player keep
            // their material.
            Collider playerCollider = collision.gameObject.GetComponent<Collider>();

            if (playerCollider != null)
            {
                playerCollider.material = slipperyMaterial; // Apply slippery
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Collider playerCollider = collision.gameObject.GetComponent<Collider>();

            if (playerCollider != null)
            {
                playerCollider.material = normalMaterial; // Remove slippery
            }
        }
    }
}
