/*
 * Serializable Inspector settings for one named audio clip, with an AudioSource field hidden from
 * the Inspector.
 */
using System;
using UnityEngine;
namespace GARVILIX.TeamName
{
    [Serializable]
    public class Sound
    {
        public string name;

        public AudioClip clip;

        [Range(0f, 1f)]
        public float volume;
        [Range(.3f, 3f)]
        public float pitch;

        public SoundType type;

        [HideInInspector]
        public AudioSource source;

        public bool loop;

    }    
}
