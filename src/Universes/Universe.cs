/*
 * Holds the planet radius, 5 unless it is set, for code that reaches it through Instance.
 */
using DesignPatterns;
using UnityEngine;

namespace Universes
{
    public class Universe : SingleMonoBehavior<Universe>
    {
        [SerializeField]
        private float planetRadius = 5f;

        public float PlanetRadius { get { return this.planetRadius; } }
    }
}
