using UnityEngine;

namespace Cores.Cameras.ImageEffects
{
    /// <summary>
    /// The ghost image effect's settings; the rendering is not rebuilt.
    /// </summary>
    public class Ghost : MonoBehaviour
    {
        public float intensity = 0.5f;
        public bool activateTransparency = true;
    }
}
