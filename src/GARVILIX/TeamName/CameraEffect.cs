/*
 * Eases the assigned camera's field of view toward a target while an effect is active, and back
 * toward defaultFOV otherwise, moving one Lerp step for each call to UpdateFOV.
 */
using UnityEngine;

namespace GARVILIX.TeamName
{
    public class CameraEffect : MonoBehaviour
    {
        [Header("FOV Settings")]
        [SerializeField] public Camera camera;
        public float defaultFOV = 40.0f;

        private float _currentFOV;

        void Start()
        {
            _currentFOV = defaultFOV;
            camera.fieldOfView = _currentFOV;
        }

        public void UpdateFOV(bool isActive, float targetFOV, float fovTransitionSpeed)
        {
            float desiredFOV = isActive ? targetFOV : defaultFOV;
            // Each call closes a fraction deltaTime*speed of the gap; for example, going from 40
            // to 50 at speed 10 with a 0.02 s step moves 20% of the way, to 42.
            _currentFOV = Mathf.Lerp(_currentFOV, desiredFOV, Time.deltaTime * fovTransitionSpeed);
            camera.fieldOfView = _currentFOV;
        }
    }
}
