/*
 * Holds references to the FPVManager and three weapon prefabs for the Inspector; its Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace GARVILIX.TeamName
{
    public class ItemSelector : MonoBehaviour
    {
        public FPVManager fpvManager;
        public GameObject KWHPrefab;
        public GameObject KatanaPrefab;
        public GameObject GrapplingHookPrefab;


        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
