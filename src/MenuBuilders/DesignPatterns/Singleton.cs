using UnityEngine;

namespace MenuBuilders.DesignPatterns
{
    /// <summary>
    /// The menu library's name for the game's singleton.
    /// </summary>
    public class Singleton<T> : global::DesignPatterns.Singleton<T> where T : MonoBehaviour
    {
    }
}
