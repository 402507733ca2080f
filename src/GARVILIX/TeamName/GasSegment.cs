/*
 * Grows a segment along its local x axis. Start records the authored x scale as the full size and
 * shrinks it to zero. SetProgress scales it by progress over duration and hides the object while
 * its x scale is not positive.
 */
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class GasSegment : MonoBehaviour
    {
        [SerializeField]
        public float duration;

        private float progress = 0f;
        private float targetScale;

        // Start is called before the first frame update
        void Start()
        {
            targetScale = transform.localScale.x;

            progress = 0f;
            SetXScale(0f);
        }

        public float GetProgress()
        {
            return progress;
        }

        public void SetProgress(float newProgress)
        {
            progress = newProgress;
            // For example, duration 2, progress 0.5 and an authored x scale of 4 give an x scale
            // of 1.
            SetXScale((progress / duration) * targetScale);
        }

        private void SetXScale(float xScale)
        {
            gameObject.SetActive(xScale > 0);
            transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
        }
    }
}
