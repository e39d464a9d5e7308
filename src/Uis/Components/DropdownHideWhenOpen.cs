/*
 * Dims a set of canvas groups while the dropdown on the same object is open and restores them when
 * it closes. Openness is inferred each frame from the dropdown's child count exceeding the count
 * recorded in Start.
 */
using UnityEngine;
using Cores;
using Cores.Settings;
using MenuBuilders;
using System.Collections.Generic;
using UnityEngine.Video;
using MovementEffects;

namespace Uis.Components
{
    public class DropdownHideWhenOpen : MonoBehaviour
    {
        [SerializeField]
        private float fadeDuration = 0.25f;
        [SerializeField]
        private float openAlpha = 0.1f;
        [SerializeField]
        private List<CanvasGroup> canvasGroups = new List<CanvasGroup>();
        private UnityEngine.UI.Dropdown dropdown;
        private int numberElementAtStart;
        private bool dropdownOpen;
        private List<CoroutineHandle> fades = new List<CoroutineHandle>();

        public void Awake()
        {
            this.dropdown = this.GetComponent<UnityEngine.UI.Dropdown>();
        }

        public void Start()
        {
            // Taken as the closed baseline; any extra child counts as an open list.
            this.numberElementAtStart = this.dropdown.transform.childCount;
        }

        public void Update()
        {
            bool open = (this.dropdown.transform.childCount > this.numberElementAtStart);
            if (open != this.dropdownOpen)
            {
                // Fades from the previous change are stopped first, so a quick open and close does
                // not leave two fades pulling a group in opposite directions.
                foreach (CoroutineHandle fade in this.fades)
                    Timing.KillCoroutines(fade);
                this.fades.Clear();
                this.dropdownOpen = open;
                foreach (CanvasGroup canvasGroup in this.canvasGroups)
                    this.fades.Add(Timing.RunCoroutine(this.Fade(this.dropdownOpen ? this.openAlpha : 1f, canvasGroup, 1f / this.fadeDuration)));
            }
        }

        private IEnumerator<float> Fade(float _alphaEnd, CanvasGroup _canvasGroup, float _speed)
        {
            if (_canvasGroup.alpha != _alphaEnd)
            {
                int direction = 1;
                if (_canvasGroup.alpha > _alphaEnd)
                    direction = -1;

                while (_canvasGroup.alpha != _alphaEnd)
                {
                    float currentAlpha = _canvasGroup.alpha + (UnityEngine.Time.deltaTime * _speed * direction);
                    // Clamped to the target so the loop's exact equality test can end.
                    if ((direction == 1 && currentAlpha > _alphaEnd) || (direction == -1 && currentAlpha < _alphaEnd))
                        currentAlpha = _alphaEnd;
                    _canvasGroup.alpha = currentAlpha;
                    yield return Timing.WaitForOneFrame;
                }
            }
        }
    }
}
