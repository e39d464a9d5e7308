using UnityEngine;

namespace DesignPatterns
{
    /// <summary>
    /// The one T in the loaded scene, found on first use and cached while it lives. Never created.
    /// </summary>
    public class SingleMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (!instance)
                    instance = FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
