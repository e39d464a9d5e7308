/*
 * Builds single UI widgets on new GameObjects and drives them through their Unity controls. The
 * sound tests first set the settings singleton's soundEnabled field, then read the widget object's
 * AudioSource. The other tests check the click buffer timing, URL opening through
 * Engine.OpenedUrl, and a dropdown's fading of its canvas groups.
 */
using System.Collections.Generic;
using DesignPatterns;
using Example;
using Uis.Components;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

namespace Tests
{
    public class WidgetTests : EngineTest
    {
        /// <summary>
        /// Keeps the object inactive while the control and T are added and _fields, given as name
        /// and value pairs, are applied. T's enable-time code therefore sees those values already
        /// set when the object is switched on.
        /// </summary>
        private static T Widget<TControl, T>(params object[] _fields) where TControl : Component where T : Component
        {
            GameObject gameObject = new GameObject("Widget");
            gameObject.SetActive(false);
            gameObject.AddComponent<TControl>();
            T widget = Program.Add<T>(gameObject, _fields);
            gameObject.SetActive(true);
            return widget;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ButtonSoundClickPlaysWhenSoundIsOn(bool _soundEnabled)
        {
            Engine.Set(Singleton<Cores.Settings.Manager>.Instance, "soundEnabled", _soundEnabled);
            ButtonSoundClick click = Widget<Button, ButtonSoundClick>("audioClip", new AudioClip());
            click.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(_soundEnabled, click.GetComponent<AudioSource>().isPlaying);
        }

        /// <summary>
        /// Columns are turn on, onAndOff, aboveSettings, soundEnabled and expected play: turning
        /// off plays only with onAndOff, and aboveSettings plays even with sound off.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, true, true)]
        [InlineData(false, false, false, true, false)]
        [InlineData(false, true, false, true, true)]
        [InlineData(true, false, true, false, true)]
        public void ToggleSoundClickPlaysOnTurningOnOrAsSet(bool _turnOn, bool _onAndOff, bool _aboveSettings, bool _soundEnabled, bool _plays)
        {
            Engine.Set(Singleton<Cores.Settings.Manager>.Instance, "soundEnabled", _soundEnabled);
            ToggleSoundClick click = Widget<Toggle, ToggleSoundClick>("audioClip", new AudioClip(), "onAndOff", _onAndOff, "aboveSettings", _aboveSettings);
            // Presetting the private on field to the opposite state makes the isOn assignment
            // below a real change, so the toggle fires its value-changed event.
            Engine.Set(click.GetComponent<Toggle>(), "on", !_turnOn);
            click.GetComponent<Toggle>().isOn = _turnOn;
            Assert.Equal(_plays, click.GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void ClickBufferRefusesASecondClickInsideIt()
        {
            // The first call is accepted, a second call at 0.1 seconds is refused, and calls are
            // accepted again at 0.3 seconds total.
            Assert.True(EventSystemManager.ClickEnabledBuffer());
            Run(0.1f);
            Assert.False(EventSystemManager.ClickEnabledBuffer());
            Run(0.2f);
            Assert.True(EventSystemManager.ClickEnabledBuffer());
        }

        [Fact]
        public void ButtonOpenLinkOpensTheUrlOfItsClick()
        {
            ButtonOpenLink link = Widget<Button, ButtonOpenLink>();
            link.GetComponent<Button>().onClick.AddListener(() => link.ButtonClickEvent("https://example.org/game"));
            link.GetComponent<Button>().onClick.Invoke();
            Assert.Equal("https://example.org/game", Engine.OpenedUrl);
        }

        [Fact]
        public void DropdownDimsItsCanvasGroupsWhileOpen()
        {
            CanvasGroup panel = new GameObject("Panel").AddComponent<CanvasGroup>();
            DropdownHideWhenOpen hide = Widget<Dropdown, DropdownHideWhenOpen>("canvasGroups", new List<CanvasGroup> { panel });
            DropdownHideWhenOpen other = Widget<Dropdown, DropdownHideWhenOpen>("canvasGroups", new List<CanvasGroup>());
            Run(0.1f);
            Assert.Equal(1f, panel.alpha);

            hide.GetComponent<Dropdown>().Show();
            Run(0.2f);
            Assert.True(panel.alpha < 1f && panel.alpha > 0.1f);
            // Another dropdown opening leaves this one's fade running.
            other.GetComponent<Dropdown>().Show();
            Run(0.1f);
            // After being between 0.1 and 1 at 0.2 seconds, the alpha has reached 0.1 by 0.3
            // seconds after Show.
            Assert.Equal(0.1f, panel.alpha);

            hide.GetComponent<Dropdown>().Hide();
            Run(0.3f);
            Assert.Equal(1f, panel.alpha);
        }
    }
}
