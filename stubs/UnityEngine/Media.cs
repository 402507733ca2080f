// Stand-in for Unity's cursor, camera, audio, animation, mesh and physics-material types,
// written from their callers in src/ (not from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
        public static bool visible { get; set; } = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                {
                    if (c != null && c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The viewport point is ignored and the ray always leaves the camera's position along its
        /// forward axis, whereas Unity casts through the given point of the view.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 p)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        private bool playing;
        private AudioClip playingClip;
        private float startTime;

        public bool isPlaying
        {
            get
            {
                if (!playing || playingClip == null)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                return Time.unscaledTime - startTime < playingClip.length / Mathf.Abs(pitch);
            }
        }

        public void Play()
        {
            playing = clip != null;
            playingClip = clip;
            startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
        }

        // A one-shot plays beside the source's own clip; nothing here can hear it.
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public string state;
        public List<string> triggers = new List<string>();
        public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        // A state played shows from the next frame's animation update on, as in Unity.
        private string shownBefore;
        private int playedFrame = -1;

        public void Play(string stateName)
        {
            if (playedFrame != Engine.frame)
            {
                shownBefore = state;
            }
            playedFrame = Engine.frame;
            state = stateName;
        }

        /// <summary>
        /// The name is only appended to triggers, and the state does not change; in Unity a trigger
        /// feeds the controller's transitions and is reset once a transition uses it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            float length = 0f;
            string shown = playedFrame == Engine.frame ? shownBefore : state;
            if (shown != null)
            {
                stateLengths.TryGetValue(shown, out length);
            }
            return new AnimatorStateInfo { length = length };
        }
    }

    public class Renderer : Component
    {
    }

    public class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
    }

    public class PhysicsMaterial : Object
    {
        public PhysicsMaterial(string name)
        {
            this.name = name;
        }
    }
}
