using UnityEngine;

namespace OVRTouchSample
{
    public enum HandPoseId
    {
        /// <summary>
        /// Default is 0, so an unset pose field falls back to it.
        /// </summary>
        Default,    // Default pose for when no grabbables are selected, or a non supported grabbable is grabbed
        Generic,    // A generic hand pose meant for single-handed objects that don't need more specific hand poses.
        PingPongBall,
        Controller
    }
}
