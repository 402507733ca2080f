using UnityEngine;

namespace GARVILIX.TeamName
{
    /// <summary>
    /// Plays the game's sounds by name. The first one survives scene loads; a later copy destroys
    /// itself.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        [SerializeField] private Sound[] sounds;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
                return;
            }

            // Each sound gets its own source on this object.
            foreach (Sound s in sounds)
            {
                s.source = gameObject.AddComponent<AudioSource>();
                s.source.clip = s.clip;
                s.source.volume = s.volume;
                s.source.pitch = s.pitch;
                s.source.loop = s.loop;
            }
        }

        private Sound Find(string name)
        {
            foreach (Sound s in sounds)
            {
                if (s.name == name) return s;
            }
            Debug.LogWarning("Sound: " + name + " not found");
            return null;
        }

        public void Play(string name)
        {
            Find(name)?.source.Play();
        }

        public void Stop(string name)
        {
            Find(name)?.source.Stop();
        }

        public void StopAll()
        {
            foreach (Sound s in sounds)
            {
                s.source.Stop();
            }
        }

        public bool IsPlaying(string name)
        {
            Sound s = Find(name);
            return s != null && s.source.isPlaying;
        }

        public void UpdatePitch(string name, float pitch)
        {
            Sound s = Find(name);
            if (s != null) s.source.pitch = pitch;
        }

        /// <summary>
        /// Turning the loop on also starts the sound, unless it is playing already.
        /// </summary>
        public void UpdateLoop(string name, bool loop)
        {
            Sound s = Find(name);
            if (s == null) return;
            s.source.loop = loop;
            if (loop && !s.source.isPlaying) s.source.Play();
        }
    }
}
