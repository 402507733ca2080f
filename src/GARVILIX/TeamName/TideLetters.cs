using UnityEngine;
using TMPro;

namespace GARVILIX.TeamName
{
    public class TideLetters : MonoBehaviour
    {
        public TMP_Text textMesh; // The TextMeshPro UI component

        // Sinusoidal wave parameters
        [SerializeField] private float waveFrequency = 2f; // Controls speed of movement
        [SerializeField] private float waveAmplitude = 5f; // Controls height of movement
        [SerializeField] private float tiltAmplitude = 15f; // New tilt amplitude for slight rotation
        [SerializeField] private float randomnessFactor = 0.3f; // Randomness for unique motion per letter

        /// <summary>
        /// The mesh is rebuilt each frame, so offsets apply to fresh geometry and do not add up
        /// over frames.
        /// </summary>
        void Update()
        {
            textMesh.ForceMeshUpdate(); // Update mesh geometry for modifications

            TMP_TextInfo textInfo = textMesh.textInfo; // Get text information
            Mesh mesh = textMesh.mesh;
            Vector3[] vertices = mesh.vertices; // Get vertex data

            for (int i = 0; i < textInfo.characterCount; i++)
            {
                // Spaces have no quad of their own
                if (!textInfo.characterInfo[i].isVisible) continue;

                // Each character's quad is four consecutive vertices starting at vertexIndex.
                int vertexIndex = textInfo.characterInfo[i].vertexIndex; // Get vertex index for letter

                // Generate dynamic motion
                float randomFactor = Mathf.PerlinNoise(i * randomnessFactor, Time.unscaledTime * randomnessFactor);
                // Unscaled time keeps letters moving while Time.timeScale is 0. A 0.5 radian step
                // per letter makes the wave travel along the text.
                float waveOffset = Mathf.Sin(Time.unscaledTime * waveFrequency + i * 0.5f + randomFactor) * waveAmplitude;
                // A different step per letter (0.8) keeps the tilt out of sync with the bob.
                float tiltOffset = Mathf.Sin(Time.unscaledTime * waveFrequency + i * 0.8f + randomFactor) * tiltAmplitude; // Tilt

                // Adjust letter pivot to center
                Vector3 midPoint = (vertices[vertexIndex] + vertices[vertexIndex + 1] +
                                    vertices[vertexIndex + 2] + vertices[vertexIndex + 3]) / 4;

                Quaternion rotation = Quaternion.Euler(0, 0, tiltOffset); // Tilt around Z-axis

                // Apply rotation & movement around the letter’s center
                for (int j = 0; j < 4; j++)
                {
                    // Rotating about the quad's midpoint spins each letter in place instead of
                    // around the mesh origin.
                    vertices[vertexIndex + j] = rotation * (vertices[vertexIndex + j] - midPoint) + midPoint;
                    vertices[vertexIndex + j].y += waveOffset; // Apply wave offset
                }
            }

            // mesh.vertices returns a copy, so the edited array must be assigned back before the
            // mesh is pushed to the canvas renderer.
            mesh.vertices = vertices;
            textMesh.canvasRenderer.SetMesh(mesh);
        }
    }
}
