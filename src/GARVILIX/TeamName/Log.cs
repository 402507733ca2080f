/*
 * Destroys this object when it collides with an object tagged Player, logging the hit.
 */
using UnityEngine;

namespace GARVILIX.TeamName {
    public class Log : MonoBehaviour
    {
        void OnCollisionEnter(Collision collision) {
            if (collision.gameObject.CompareTag("Player")) {
                Debug.Log("Player hit by log");
                Destroy(gameObject);
            }
        }
    }
}
