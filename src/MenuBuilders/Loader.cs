/*
 * Builds a menu load in steps: the chained setters store the callbacks, then Load opens the menu
 * and runs them.
 */
using System;
using UnityEngine;

namespace MenuBuilders
{
    /// <summary>
    /// Opens one menu, hands it to the data callback, then calls the loaded callback.
    /// </summary>
    public class Loader<T> where T : MonoBehaviour
    {
        private readonly T menu;
        private Action<T> loadData;
        private Action loaded;

        public Loader(T _menu)
        {
            this.menu = _menu;
        }

        public Loader<T> LoadDataDeleguate(Action<T> _loadData)
        {
            this.loadData = _loadData;
            return this;
        }

        public Loader<T> LoadedDeleguate(Action _loaded)
        {
            this.loaded = _loaded;
            return this;
        }

        /// <summary>
        /// The menu opens first, so the data callback works on an active menu. A callback left
        /// unset is skipped.
        /// </summary>
        public void Load()
        {
            this.menu.gameObject.SetActive(true);
            if (this.loadData != null)
                this.loadData(this.menu);
            if (this.loaded != null)
                this.loaded();
        }
    }
}
