/*
 * Classifies a sound as Music (0) or Effect (1).
 */
using UnityEngine;

public enum SoundType{
    Music,
    Effect
}
