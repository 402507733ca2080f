/*
 * Counts down a lunge cooldown and shows it as an image fill that grows from 0 back to 1 over
 * cooldownDuration seconds. StartCooldown empties the bar and starts the timer, Update drains the
 * timer by frame time, and ResetCooldown ends the cooldown at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GARVILIX.TeamName
{
    public class LungeCooldownBar : MonoBehaviour
    {
        [SerializeField] private Image cooldownFill;
        [Range(0f, 10f)]
        [SerializeField] private float cooldownDuration = 5f;

        private bool isCoolingDown = false;
        private float cooldownTimer = 0f;
        
        public bool IsReady => cooldownTimer <= 0;

        private void Start()
        {
            ResetCooldown();
        }

        private void Update()
        {
            if(isCoolingDown)
            {
                cooldownTimer -= Time.deltaTime;
                // Example: duration 5 with 2 seconds left gives 1 - 2/5 = 0.6 filled.
                cooldownFill.fillAmount = 1 - cooldownTimer / cooldownDuration;
                
                if(cooldownTimer <= 0){
                    isCoolingDown = false;
                    cooldownFill.fillAmount = 1;
                }
            }
        }

        public void StartCooldown()
        {
            Debug.Log("Starting cooldown");
            // A call made while cooling down is ignored, so the timer does not restart.
            if(!isCoolingDown)
            {
                isCoolingDown = true;
                cooldownTimer = cooldownDuration;
                cooldownFill.fillAmount = 0;
            }
        }

        public void ResetCooldown()
        {
            isCoolingDown = false;
            cooldownTimer = 0;
            cooldownFill.fillAmount = 1;
        }
        
    }
}
