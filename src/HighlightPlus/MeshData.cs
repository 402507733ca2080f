/*
 * Pairs a Renderer with a sub-mesh count stored alongside it.
 */
using UnityEngine;

namespace HighlightPlus
{

    public struct MeshData
    {
        public Renderer renderer;
        public int subMeshCount;
    }

}
