using UnityEngine;

namespace DesignPatterns
{
    /// <summary>
    /// The live T in the scene, else a new object named after T carrying one. It is kept across
    /// scene loads.
    /// </summary>
    public class Singleton<T> : SingleMonoBehavior<T> where T : MonoBehaviour
    {
        public static new T Instance
        {
            get
            {
                T instance = SingleMonoBehavior<T>.Instance;
                if (!instance)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(instance.gameObject);
                return instance;
            }
        }
    }
}
