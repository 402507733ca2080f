/*
 * Builds a grid of spike instances in Start, columns along x and rows along z, offset from this
 * object's position and parented to it.
 */
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class SpikeFloor : MonoBehaviour
    {
        public GameObject spikePrefab;
        public int rows = 10;
        public int columns = 10;
        public float spacing = 2f;

        void Start()
        {
            GenerateSpikeFloor();
        }

        void GenerateSpikeFloor()
        {
            Vector3 startPosition = transform.position;

            for (int x = 0; x < columns; x++)
            {
                for (int z = 0; z < rows; z++)
                {
                    // For example, spacing 2 puts the spike at x 3, z 1 at offset (6, 0, 2), so
                    // the grid spans (columns - 1) times spacing along x.
                    Vector3 spikePosition = startPosition + new Vector3(x * spacing, 0, z * spacing);
                    Quaternion spikeRotation = Quaternion.Euler(-90f, 0f, 0f);
                    GameObject spike = Instantiate(spikePrefab, spikePosition, spikeRotation);
                    spike.transform.parent = this.transform;
                }
            }
        }
    }
}
