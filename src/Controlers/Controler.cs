using DesignPatterns;
using UnityEngine;

namespace Controlers
{
    public class Controler : Singleton<Controler>
    {
        public bool CharacterPower()
        {
            return Input.GetKeyDown(KeyCode.Space);
        }

        /// <summary>
        /// -1 to turn left, 1 to turn right, 0 when both or neither arrow is held.
        /// </summary>
        public float CharacterRotation()
        {
            return (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f);
        }
    }
}
