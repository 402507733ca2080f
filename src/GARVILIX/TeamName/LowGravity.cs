/*
 * Weakens gravity for player rigidbodies inside this trigger. Entry and exit maintain a list of
 * them without duplicates, and each physics step pushes every listed body up against gravity.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class LowGravity : MonoBehaviour
    {
        [SerializeField]
        public float gravityLevel = 0.5f;
        List<Rigidbody> rigidZone = new List<Rigidbody>();

        void OnTriggerEnter(Collider cld) {
            if(!cld.CompareTag("Player")) return;

            Rigidbody rbody = cld.attachedRigidbody;
            if(!rigidZone.Contains(rbody))
                rigidZone.Add(rbody);
        }

        void OnTriggerExit(Collider cld) {
            if(!cld.CompareTag("Player")) return;

           Rigidbody rbody = cld.attachedRigidbody;
           if(rigidZone.Contains(rbody))
                rigidZone.Remove(rbody); 
        }

        private void FixedUpdate() {
            foreach(Rigidbody rBody in rigidZone) {
                // For example, mass 2, gravityLevel 0.5 and gravity of -9.81 on y give an upward
                // force of 9.81, leaving half of normal gravity.
                Vector3 gravity = rBody.mass * (1f - gravityLevel) * -Physics.gravity;
                rBody.AddForce(gravity, ForceMode.Force);
            }
        }
    }
}
