/*
 * Turns the player entering and leaving this trigger into the gas-enter and gas-exit events on the
 * shared EventManager.
 */
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class GasTrigger : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player")) {
                EventManager.Instance.EmitEvent("gas-enter");
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player")) {
                EventManager.Instance.EmitEvent("gas-exit");
            }
        }
    }

}
