/*
 * Fades a post-processing Volume in while the player is in gas and out afterwards. The gas-enter
 * and gas-exit listeners only set a target weight of 1 or 0, and Update moves the Volume weight
 * toward it.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace GARVILIX.TeamName
{
    public class GasEffectListener : MonoBehaviour
    {
        private float targetIntensity = 0f;
        private Volume volume;
        // Start is called before the first frame update
        void Start()
        {
            volume = GetComponent<Volume>();
            volume.weight = 0f;

            targetIntensity = 0f;

            EventManager.Instance.AddEventListener("gas-enter", EnableGasEffect);
            EventManager.Instance.AddEventListener("gas-exit", DisableGasEffect);
        }

        private void EnableGasEffect() {
            targetIntensity = 1f;
        }

        private void DisableGasEffect() {
            targetIntensity = 0f;
        }

        void Update() {
            if (volume.weight != targetIntensity) {
                float sign = Mathf.Sign(targetIntensity - volume.weight);
                // Stepping by deltaTime and clamping to 0..1 makes a full fade take one second and
                // land exactly on the target, which then fails the inequality check.
                volume.weight = Mathf.Clamp(volume.weight + sign * Time.deltaTime, 0f, 1f);
            }
        }

        
    }
}
