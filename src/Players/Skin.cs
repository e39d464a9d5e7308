using DesignPatterns;
using UnityEngine;
using Universes;

namespace Players
{
    /// <summary>
    /// Base skin component that requires a Player on the same object; it caches the universe and
    /// player singletons in Start, and Reset is an empty virtual hook.
    /// </summary>
    [RequireComponent(typeof(Player))]
    [ExecuteInEditMode]
    public class Skin : MonoBehaviour
    {
        protected Player player;
        public Player Player { get { return this.player; } }
        protected Universe universe;


        public void Start()
        {
            this.universe = SingleMonoBehavior<Universe>.Instance;
            this.player = SingleMonoBehavior<Player>.Instance;
        }

        public virtual void Reset()
        {

        }
    }
}
