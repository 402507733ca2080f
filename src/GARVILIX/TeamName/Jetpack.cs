using StarterAssets;
using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Holding jump in the air pushes the player up while fuel lasts; landing fills the tank.
    /// </summary>
    public class Jetpack : MonoBehaviour
    {
        [SerializeField] private float duration = 2f; // Seconds of thrust on a full tank
        [SerializeField] private float force = 15f;

        private float fuelLeft;
        private Rigidbody rb;
        private PlayerMovement pm;
        private StarterAssetsInputs input;

        public float FuelLeft => fuelLeft;
        public float Duration => duration;

        private void Start()
        {
            rb = GetComponent<Rigidbody>();
            pm = GetComponent<PlayerMovement>();
            input = GetComponent<StarterAssetsInputs>();
            fuelLeft = duration;
        }

        private void FixedUpdate()
        {
            if (pm.grounded)
            {
                fuelLeft = duration;
            }
            else if (input.jump && fuelLeft > 0f)
            {
                rb.AddForce(Vector3.up * force, ForceMode.Force);
                fuelLeft -= Time.fixedDeltaTime;
            }
        }
    }
}
