using UnityEngine;

namespace Uis.Menus
{
    /// <summary>
    /// Fades its canvas group in once opened and closes itself after its minimum load time.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class Loading : MonoBehaviour
    {
        [SerializeField]
        private GameObject present;
        [SerializeField]
        private float fadeDuration = 0.5f;
        private CanvasGroup canvasGroup;
        private float closeTime;

        public void Awake()
        {
            this.canvasGroup = this.GetComponent<CanvasGroup>();
            this.canvasGroup.alpha = 0f;
        }

        public void Update()
        {
            this.canvasGroup.alpha = Mathf.Min(1f, this.canvasGroup.alpha + (Time.deltaTime / this.fadeDuration));
            if (Time.time >= this.closeTime)
                this.gameObject.SetActive(false);
        }

        public void SetMinLoadTime(float _time)
        {
            this.closeTime = Time.time + _time;
        }

        public void ShowPresent()
        {
            this.present.SetActive(true);
        }

        /// <summary>
        /// The splash already shows the same picture, so the menu shows whole at once.
        /// </summary>
        public void AlreadyLoad()
        {
            this.canvasGroup.alpha = 1f;
        }
    }
}
