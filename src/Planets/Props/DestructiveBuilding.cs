using UnityEngine;

namespace Planets.Props
{
    /// <summary>
    /// A building on the planet, with its trigger on the same object.
    /// </summary>
    public class DestructiveBuilding : MonoBehaviour
    {
        public void Destruct(Vector3 _impact)
        {
            this.gameObject.SetActive(false);
        }
    }
}
