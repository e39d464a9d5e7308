/*
 * Opens the URL passed in, such as a string argument bound to a button's click event.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuBuilders;
using UnityEngine.EventSystems;

namespace Uis.Components
{
    public class ButtonOpenLink : MonoBehaviour
    {
        public void ButtonClickEvent(string _url)
        {
            Application.OpenURL(_url);
        }
    }
}
