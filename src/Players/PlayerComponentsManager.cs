using UnityEngine;

namespace Players
{
    /// <summary>
    /// The character's parts that the powers drive.
    /// </summary>
    public class PlayerComponentsManager : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        public void Power()
        {
            this.animator.SetTrigger("Power");
        }
    }
}
