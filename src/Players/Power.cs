/*
 * Runs a timed ability cycle for the player. Pressing the power input while idle activates it. It
 * stays active for powerDuration, then reloads for powerReloadDuration before it can be used
 * again. Update drives the cycle and calls the abstract hooks that each concrete power implements,
 * passing each hook a callback that plays the matching sound, so a subclass decides when that
 * sound fires by when it invokes the callback. powerPercent drains from 1 to 0 while active and
 * refills from 0 to 1 while reloading. Awake caches the singletons and creates the audio sources
 * that Update relies on.
 */
using MovementEffects;
using System;
using System.Collections.Generic;
using DesignPatterns;
using UnityEngine;
using UnityEngine.Video;
using Cores;
using Time = Cores.Games.Time;

namespace Players
{
    public abstract class Power : MonoBehaviour
    {
        protected Game game;
        private Cores.Settings.Manager settingsManager;
        private Controlers.Controler controler;

        [HeaderAttribute("Durations")]
        [SerializeField]
        private float powerDuration;
        [SerializeField]
        private float powerReloadDuration;
        /// <summary>
        /// Starts at 1 so the power reads as fully charged before its first use.
        /// </summary>
        private float powerPercent = 1f;
        private float powerActivateTime;
        private float powerDeactivateTime;
        /// <summary>
        /// powerStarted and powerEnded together form the cycle state: both false is ready, started
        /// alone is active, and both true is reloading.
        /// </summary>
        private bool powerStarted;
        private bool powerEnded;

        public float PowerPercent { get { return powerPercent; } }

        [HeaderAttribute("Audios")]
        [SerializeField]
        private AudioClip audioClipActivate;
        private AudioSource audioSourceActivate;
        [SerializeField]
        private AudioClip audioClipLoop;
        private AudioSource audioSourceLoop;
        [SerializeField]
        private float audioLoopFadeDuration = 0.5f;
        [SerializeField]
        private AudioClip audioClipDeactivate;
        private AudioSource audioSourceDeactivate;
        [SerializeField]
        private AudioClip audioClipReset;
        private AudioSource audioSourceReset;
        private CoroutineHandle coroutineHandleFadeLoop;

        [HeaderAttribute("Help Clip")]
        [SerializeField]
        private VideoClip helpClip;
        public VideoClip HelpClip { get { return helpClip; } }

        /// <summary>
        /// Creates one AudioSource per assigned clip; a clip left empty leaves its source null, and
        /// each later use checks for that before playing.
        /// </summary>
        public void Awake()
        {
            this.settingsManager = Singleton<Cores.Settings.Manager>.Instance;
            this.game = Singleton<Game>.Instance;
            this.controler = Singleton<Controlers.Controler>.Instance;

            if (this.audioClipActivate)
            {
                this.audioSourceActivate = this.gameObject.AddComponent<AudioSource>();
                this.audioSourceActivate.clip = this.audioClipActivate;
                this.audioSourceActivate.playOnAwake = false;
            }

            if (this.audioClipLoop)
            {
                this.audioSourceLoop = this.gameObject.AddComponent<AudioSource>();
                this.audioSourceLoop.clip = this.audioClipLoop;
                this.audioSourceLoop.loop = true;
                this.audioSourceLoop.playOnAwake = false;
            }

            if (this.audioClipDeactivate)
            {
                this.audioSourceDeactivate = this.gameObject.AddComponent<AudioSource>();
                this.audioSourceDeactivate.clip = this.audioClipDeactivate;
                this.audioSourceDeactivate.playOnAwake = false;
            }

            if (this.audioClipReset)
            {
                this.audioSourceReset = this.gameObject.AddComponent<AudioSource>();
                this.audioSourceReset.clip = this.audioClipReset;
                this.audioSourceReset.playOnAwake = false;
            }
        }

        public void Update()
        {
            if (game.OnStateRun)
            {
                // Activation happens only from the ready state; pressing the input during the
                // active or reload phase does nothing.
                if (controler.CharacterPower() && !this.powerStarted)
                {
                    this.ActivatePower(() =>
                    {
                        if (settingsManager.SoundEnabled)
                        {
                            if (this.audioSourceActivate != null)
                                this.audioSourceActivate.Play();

                            if (this.audioSourceLoop != null)
                            {
                                this.FadeLoop(0f, 1f, this.audioLoopFadeDuration);
                                this.audioSourceLoop.Play();
                            }
                        }
                    });
                    // Set after ActivatePower returns, so the active branch below also runs in
                    // this same frame, calling UpdatePower once and computing powerPercent as
                    // exactly 1.
                    this.powerStarted = true;
                    this.powerActivateTime = Time.CurrentPlayReal;
                }
                if (this.powerStarted && !this.powerEnded)
                {
                    this.UpdatePower();
                    // Drains linearly over powerDuration: with a duration of 2 and 0.5 seconds
                    // since activation, 1 - 0.5 / 2 = 0.75.
                    this.powerPercent = 1 - ((Time.CurrentPlayReal - this.powerActivateTime) / this.powerDuration);
                    if (this.powerPercent <= 0f)
                    {
                        // Clamped because the frame that crosses the end usually lands below zero.
                        this.powerPercent = 0f;
                        this.DeactivatePower(() =>
                        {
                            if (settingsManager.SoundEnabled)
                            {
                                if (this.audioSourceDeactivate != null)
                                    this.audioSourceDeactivate.Play();

                                if (this.audioSourceLoop != null)
                                    this.FadeLoop(1f, 0f, this.audioLoopFadeDuration, () => 
                                    {
                                        this.audioSourceLoop.Stop();
                                    });
                            }
                        });
                        // The reload timer starts here, right after DeactivatePower returns, even
                        // if the subclass defers its own cleanup; the reload branch then also runs
                        // this frame with powerPercent 0.
                        this.powerEnded = true;
                        this.powerDeactivateTime = Time.CurrentPlayReal;
                    }
                }
                if (this.powerStarted && this.powerEnded)
                {
                    // Refills linearly: with a reload of 4 seconds and 1 second since
                    // deactivation, 1 / 4 = 0.25.
                    this.powerPercent = (Time.CurrentPlayReal - this.powerDeactivateTime) / this.powerReloadDuration;
                    if (this.powerPercent >= 1f)
                    {
                        this.powerPercent = 1f;
                        this.ResetPower(() =>
                        {
                            if (this.audioSourceReset != null && settingsManager.SoundEnabled)
                                this.audioSourceReset.Play();
                        });
                        // Clearing both flags returns to the ready state, so the next power input
                        // can start a new cycle.
                        this.powerStarted = false;
                        this.powerEnded = false;
                    }
                }
            }
            // Checked outside the running state so a death during the active or reload phase still
            // restores the power to full and ready; the loop sound is cut at once rather than
            // faded.
            if (game.OnStateDeath && this.powerStarted)
            {
                this.powerPercent = 1f;
                this.DeathResetPower();
                this.powerStarted = false;
                this.powerEnded = false;
                if (this.audioSourceLoop != null)
                    this.audioSourceLoop.Stop();
            }
        }

        /// <summary>
        /// Stops any fade still running before starting the new one, so a fade-out begun during a
        /// fade-in does not fight it over the loop volume.
        /// </summary>
        public void FadeLoop(float _start, float _end, float _time, Action _callback = null)
        {
            Timing.KillCoroutines(this.coroutineHandleFadeLoop);
            this.coroutineHandleFadeLoop = Timing.RunCoroutine(this.FadeLoopCoroutine(_start, _end, _time, _callback));
        }
        private IEnumerator<float> FadeLoopCoroutine(float _start, float _end, float _time, Action _callback = null)
        {
            // Counts _time down to zero; the lerp factor _time / timeBuffer falls from 1 to 0,
            // moving the volume from _start to _end. Fading 0 to 1 over 0.5 seconds gives volume
            // 0.5 with 0.25 seconds left.
            float timeBuffer = _time;
            while (_time > 0)
            {
                this.audioSourceLoop.volume = Mathf.Lerp(_end, _start, _time / timeBuffer);
                _time -= UnityEngine.Time.deltaTime;
                yield return Timing.WaitForOneFrame;
            }
            // Set explicitly because the last loop step stops short of _end; a _time of zero or
            // less skips the loop and jumps straight here.
            this.audioSourceLoop.volume = _end;
            if (_callback != null)
                _callback();
        }

        /// <summary>
        /// Each hook receives the sound callback from Update and must invoke it, at once or later,
        /// or that phase stays silent.
        /// </summary>
        public abstract void ActivatePower(Action _callback = null);
        public abstract void DeactivatePower(Action _callback = null);
        public abstract void ResetPower(Action _callback = null);
        public abstract void DeathResetPower(Action _callback = null);
        public abstract void UpdatePower();
    }
}
