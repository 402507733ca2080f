// Stand-in for the outside packages that src/ names (Unity's Starter Assets and the Oculus
// Sample Framework), written from their callers in src/ (not from those packages' source).
using UnityEngine;

namespace StarterAssets
{
    public class StarterAssetsInputs : MonoBehaviour
    {
        public Vector2 move;
        public Vector2 look;
        public bool jump;
        public bool sprint;
    }
}

namespace OculusSampleFramework
{
    public abstract class Interactable : MonoBehaviour
    {
    }

    public abstract class InteractableTool : MonoBehaviour
    {
    }
}
