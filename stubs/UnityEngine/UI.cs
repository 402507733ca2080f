// Stand-in for Unity's UI, EventSystems, Rendering (Volume) and TextMeshPro types,
// written from their callers in src/ (not from Unity's or TextMeshPro's source).
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call?.Invoke();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (ReferenceEquals(current, this))
            {
                current = null;
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        public float weight = 1f;
    }
}

namespace UnityEngine
{
    /// <summary>
    /// This is a plain object held by TMP_Text, whereas Unity's CanvasRenderer is a component on
    /// the GameObject.
    /// </summary>
    public class CanvasRenderer
    {
        public Mesh mesh;

        public void SetMesh(Mesh mesh)
        {
            this.mesh = mesh;
        }
    }

    public static partial class Host
    {
        public static void Click(UnityEngine.UI.Button button)
        {
            if (button == null || !button.interactable || !button.gameObject.activeInHierarchy)
            {
                return;
            }
            button.onClick.Invoke();
        }
    }
}

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public int vertexIndex;
        public bool isVisible;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    /// <summary>
    /// TextMeshPro's TMP_Text is abstract, but this one is concrete, so tests add it directly.
    /// </summary>
    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public TMP_TextInfo textInfo = new TMP_TextInfo();
        public Mesh mesh = new Mesh();
        public CanvasRenderer canvasRenderer = new CanvasRenderer();

        /// <summary>
        /// Each visible character becomes a unit quad from x = i to i + 1, with none of the font
        /// metrics or spacing that TextMeshPro lays glyphs out with.
        /// </summary>
        public void ForceMeshUpdate()
        {
            int count = text == null ? 0 : text.Length;
            List<Vector3> vertices = new List<Vector3>();
            TMP_TextInfo info = new TMP_TextInfo { characterCount = count, characterInfo = new TMP_CharacterInfo[count] };
            for (int i = 0; i < count; i++)
            {
                // A space gets no quad, and its vertexIndex is the next letter's, as in TextMeshPro.
                info.characterInfo[i].vertexIndex = vertices.Count;
                if (char.IsWhiteSpace(text[i]))
                {
                    continue;
                }
                info.characterInfo[i].isVisible = true;
                vertices.Add(new Vector3(i, 0f, 0f));
                vertices.Add(new Vector3(i, 1f, 0f));
                vertices.Add(new Vector3(i + 1, 1f, 0f));
                vertices.Add(new Vector3(i + 1, 0f, 0f));
            }
            if (mesh == null)
            {
                mesh = new Mesh();
            }
            mesh.vertices = vertices.ToArray();
            textInfo = info;
        }
    }
}
