/*
 * Drives an image fill from a jetpack's fuel. Start shows it full, then each frame sets it to
 * FuelLeft divided by Duration, for example 2 of 4 gives half.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GARVILIX.TeamName
{
    public class JetpackFuelBar : MonoBehaviour
    {
        [SerializeField] private Image fuelFill;
        [SerializeField] private Jetpack jetpack;

        private void Start()
        {
            ResetCooldown();
        }

        private void Update()
        {
            fuelFill.fillAmount = jetpack.FuelLeft / jetpack.Duration;
        }

        public void ResetCooldown()
        {
            fuelFill.fillAmount = 1f;
        }
    }
}
