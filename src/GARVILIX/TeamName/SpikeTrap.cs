/*
 * Moves a spike platform up and down forever. Start snaps it to a retracted height derived from
 * the pillar top. A coroutine then waits initialDelay and repeats three timed moves: a short rise
 * to the warning height, a rise to the extended height and a slower drop back. Each move runs to
 * completion before the next starts.
 */
using UnityEngine;
using System.Collections;

namespace GARVILIX.TeamName {
    public class SpikeTrap : MonoBehaviour
    {
        [Header("Platform References")]
        [SerializeField] private Transform spikePlatform;
        [SerializeField] private Transform pillarTop;
        [SerializeField] private float initialDelay = 0f;

        [Header("Movement Settings")]
        [SerializeField] private float warningOffset = 0.4f;
        [SerializeField] private float extendedOffset = 0.8f; // Distance to extend above initial position
        [SerializeField] private float warningDuration = 0.5f;
        [SerializeField] private float extendDuration = 1f;
        [SerializeField] private float retractDuration = 2f;

        private float retractedY;
        private float warningY;
        private float extendedY; // Final position after extending

        void Start()
        {
            InitializePosition();
            StartCoroutine(SpikeCycle());
        }

        private void InitializePosition()
        {
            // All heights are local y values measured from 1.3 below the pillar top; with the
            // defaults, warning is 0.4 and extended 0.8 above retracted.
            retractedY = pillarTop.localPosition.y - 1.3f;
            warningY = retractedY + warningOffset;
            extendedY = retractedY + extendedOffset; // Keep relative to retracted position

            // Force initial position
            Vector3 initialPos = spikePlatform.localPosition;
            initialPos.y = retractedY;
            spikePlatform.localPosition = initialPos;
        }

        private IEnumerator SpikeCycle()
        {
            yield return new WaitForSeconds(initialDelay);

            while(true)
            {
                // Warning phase
                yield return MoveSpikes(warningY, warningDuration);
                // Extend phase
                yield return MoveSpikes(extendedY, extendDuration);
                // Retract phase
                yield return MoveSpikes(retractedY, retractDuration);
            }
        }

        private IEnumerator MoveSpikes(float targetY, float duration)
        {
            float elapsedTime = 0f;
            Vector3 startPos = spikePlatform.localPosition;
            Vector3 targetPos = new Vector3(startPos.x, targetY, startPos.z);

            while (elapsedTime < duration)
            {
                // Each move starts from the platform's current position. The assignment after the
                // loop snaps it exactly to the target, because the last lerp fraction stays below
                // 1.
                spikePlatform.localPosition = Vector3.Lerp(startPos, targetPos, elapsedTime / duration);
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            spikePlatform.localPosition = targetPos;
        }
    }
}
