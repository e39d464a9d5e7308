/*
 * Starts the game from the splash scene. It shows the Loading menu with a minimum display time
 * and, once loading completes, replaces the current scene with the Core scene. Start either begins
 * at once, with the fake loading object shown, or begins after waitTime.
 */
using UnityEngine;
using DesignPatterns;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using MenuBuilders;
using Uis.Menus;
using MovementEffects;
using System.Collections;

namespace SplashScreens
{
    public class SplashScreen : MonoBehaviour
    {
        [HeaderAttribute("Splash Screen Already Load")]
        [SerializeField]
        private bool alreadyLoadEditor = false;
        [SerializeField]
        private bool alreadyLoadAndroid = false;
        [SerializeField]
        private bool alreadyLoadIos = false;
        [SerializeField]
        private bool alreadyLoadTizen = false;
        [SerializeField]
        private bool alreadyLoadUwp = false;
        [SerializeField]
        private bool alreadyLoadWebGL = false;

        [SerializeField]
        private float waitTime = 0.25f;
        [SerializeField]
        private GameObject fakeLoading;
        [SerializeField]
        private float minTimeLoadingMenu = 4f;

        public void Start()
        {
            // When this flag is set, the menu is also told that the data is already loaded.
            if (this.alreadyLoadAndroid)
            {
                this.fakeLoading.SetActive(true);
                this.SplashScreenStart(true);
            }
            else
            {
				Timing.RunCoroutine(this.SplashScreenStartCoroutine());
            }
        }

        private void SplashScreenStart(bool _alreadyLoad = false)
        {
            // The data delegate configures the menu before it is shown; the loaded delegate fires
            // when loading finishes, and LoadSceneMode.Single unloads the current scenes.
            MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Loading>().LoadDataDeleguate(_menuLoading =>
            {
                _menuLoading.SetMinLoadTime(this.minTimeLoadingMenu);
                _menuLoading.ShowPresent();
                if (_alreadyLoad)
                    _menuLoading.AlreadyLoad();
            }).LoadedDeleguate(() => 
            {
                SceneManager.LoadSceneAsync("Core", LoadSceneMode.Single);
            }).Load();
        }

        public IEnumerator<float> SplashScreenStartCoroutine()
        {
            yield return Timing.WaitForSeconds(this.waitTime);

            this.SplashScreenStart();
        }
    }
}
