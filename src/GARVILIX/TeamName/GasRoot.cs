/*
 * Plays the gas child segments one after another. Start collects a GasSegment from each child in
 * order. Update feeds the running time to the current segment until it reaches that segment's
 * duration, then resets the time and moves to the next. Once every segment is done, Update returns
 * immediately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class GasRoot : MonoBehaviour
    {
        public float progress = 0f;
        private int idx = 0;

        private float maxProgress = 0f;
        private List<GasSegment> segments;

        // Start is called before the first frame update
        void Start()
        {
            progress = 0f;
            idx = 0;

            segments = new List<GasSegment>(); 
            for (int i = 0; i < transform.childCount; i++)
            {
                GasSegment gs = transform.GetChild(i).gameObject.GetComponent<GasSegment>();
                segments.Add(gs);
            }

            // At least one child is required here.
            maxProgress = segments[0].duration;
        }

        // Update is called once per frame
        void Update()
        {
            if (idx == segments.Count)
                return;
            
            progress += Time.deltaTime;

            segments[idx].SetProgress(progress);

            if (progress >= maxProgress)
            {
                progress = 0;
                idx += 1;
                if (idx < segments.Count)
                    maxProgress = segments[idx].duration;
            }

        }
    }
}
