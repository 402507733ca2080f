// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour),
// written from what the game's scripts call; not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        internal Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.Live<Component>())
            {
                if (c is T found) return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, null, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, position, rotation, parent);
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal SceneManagement.SceneData ownScene;
        internal bool active = true;

        public int layer;
        /// <summary>
        /// Any tag is accepted here; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            this.components.Add(transform);
            Engine.Register(this);
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool bare)
        {
            this.name = name;
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // The scene that the root object belongs to; prefabs belong to none that loads.
        internal SceneManagement.SceneData Scene => transform.root.gameObject.ownScene;
        internal bool Live => !destroyed && Scene != null && Scene.loaded;
        internal bool Alive => Live && activeInHierarchy;

        public void SetActive(bool value)
        {
            active = value;
            Engine.RefreshTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Refresh(mb);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Engine.Objects())
            {
                if (go.Alive && go.tag == tag) return go;
            }
            return null;
        }

        // What PlayerInput does with its messages: the method is called on every enabled behaviour.
        public void SendMessage(string methodName, object value = null)
        {
            // Unity's SendMessage also reaches disabled behaviours; this stub skips them.
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Engine.Call(mb, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        /// <summary>
        /// Only the getter is overridden. Setting name on a component stores it on the component,
        /// and reading name never returns that value, whereas in Unity setting it renames the game
        /// object.
        /// </summary>
        public override string name => gameObject.name;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.Refresh(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnableCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Unity's Space also has World, which is 0, and there Self is 1; here Self is 0.
    /// </summary>
    public enum Space { Self }

    /// <summary>
    /// Unity's RuntimePlatform has many more members, and these two have other numeric values
    /// there.
    /// </summary>
    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// Unity's Header, Tooltip and Range attributes derive from PropertyAttribute and keep their
    /// arguments in fields; these stubs store nothing.
    /// </summary>
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
