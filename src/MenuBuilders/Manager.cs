using System.Collections.Generic;
using UnityEngine;

namespace MenuBuilders
{
    /// <summary>
    /// Holds the menus, closed objects under it, and hands out a loader for each.
    /// </summary>
    public class Manager : DesignPatterns.Singleton<Manager>
    {
        [SerializeField]
        private List<GameObject> menus = new List<GameObject>();

        public Loader<T> Loader<T>() where T : MonoBehaviour
        {
            return new Loader<T>(this.menus.Find(_menu => _menu.GetComponent<T>()).GetComponent<T>());
        }
    }
}
