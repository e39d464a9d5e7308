/*
 * Drives the splash built by Program.BuildSplash, checking when Loading opens, fades in and
 * closes, and that Core replaces the splash scene.
 */
using Example;
using MenuBuilders;
using SplashScreens;
using Uis.Menus;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SplashTests : EngineTest
    {
        [Fact]
        public void SplashOpensLoadingThenLoadsCore()
        {
            Loading loading = Program.BuildSplash();
            Run(0.2f);
            Assert.False(loading.gameObject.activeSelf);

            // Total elapsed is now 0.3, so Loading opened between 0.2 and 0.3 and its alpha is
            // still below one.
            Run(0.1f);
            Assert.True(loading.gameObject.activeSelf);
            Assert.True(Get<GameObject>(loading, "present").activeSelf);
            Assert.True(loading.GetComponent<CanvasGroup>().alpha < 1f);
            Assert.Equal("Core", SceneManager.GetActiveScene().name);
            Assert.Null(Object.FindObjectOfType<SplashScreen>());
            Assert.NotNull(Object.FindObjectOfType<Manager>());
        }

        [Fact]
        public void AlreadyLoadedSplashShowsFakeLoadingAndLoadingAtOnce()
        {
            Loading loading = Program.BuildSplash();
            SplashScreen splash = Object.FindObjectOfType<SplashScreen>();
            // With alreadyLoadAndroid set before any frame, a single 1/60 second frame is enough
            // to show fakeLoading and Loading at full alpha.
            Engine.Set(splash, "alreadyLoadAndroid", true);
            Engine.Frame(1f / 60f);

            Assert.True(Get<GameObject>(splash, "fakeLoading").activeSelf);
            Assert.Equal(1f, loading.GetComponent<CanvasGroup>().alpha);
            Assert.Equal("Core", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LoadingClosesAfterItsMinTime()
        {
            Loading loading = Program.BuildSplash();
            Run(1.2f);
            Assert.True(loading.gameObject.activeSelf);
            Assert.Equal(1f, loading.GetComponent<CanvasGroup>().alpha);

            // Total elapsed is now 1.3, and with the check at 1.2 this places the close between
            // those two times.
            Run(0.1f);
            Assert.False(loading.gameObject.activeSelf);
        }
    }
}
