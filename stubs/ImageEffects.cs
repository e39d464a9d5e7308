// Stand-in for Unity's standard image effects: only the settings that the scripts set; the
// rendering is not rebuilt.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour
    {
        public float intensity = 0.75f;
    }

    public class MotionBlur : MonoBehaviour
    {
        public float blurAmount = 0.8f;
    }
}
