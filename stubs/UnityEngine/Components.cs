// Stand-in for the Unity components and services that the scripts use. Sound, animation and
// rendering are not rebuilt: these only keep the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        private bool playing;

        public bool isPlaying { get { return this.playing; } }

        public void Play()
        {
            // No sound plays; the call only records whether a clip is set. isPlaying then stays
            // true until Stop, while in Unity a clip that does not loop stops by itself.
            this.playing = this.clip;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            this.playing = _clip;
        }

        public void Stop()
        {
            this.playing = false;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty here, so the trigger is dropped; Unity's Animator sets the named trigger
        /// parameter.
        /// </summary>
        public void SetTrigger(string _name)
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string _name, float _value)
        {
            this.floats[_name] = _value;
        }

        public float GetFloat(string _name)
        {
            return this.floats.TryGetValue(_name, out float value) ? value : 0f;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>
        /// The enabled sphere colliders, active in their hierarchy, whose layer bit is in
        /// _layerMask and whose sphere meets this one.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 _position, float _radius, int _layerMask)
        {
            // Only sphere colliders are found, unlike Unity, which tests colliders of every shape.
            return Engine.objects.Where(_object => _object.activeInHierarchy && (_layerMask & (1 << _object.layer)) != 0)
                .SelectMany(_object => _object.components.OfType<SphereCollider>())
                .Where(_collider => _collider.enabled && Vector3.Distance(_collider.transform.position, _position) <= _radius + _collider.radius)
                .ToArray<Collider>();
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float _time, float _value)
        {
            this.time = _time;
            this.value = _value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] _keys)
        {
            this.keys = _keys;
        }

        /// <summary>
        /// Linear between keys, clamped to the first and last values.
        /// </summary>
        public float Evaluate(float _time)
        {
            for (int i = 1; i < this.keys.Length; i++)
            {
                if (_time <= this.keys[i].time)
                    return Mathf.Lerp(this.keys[i - 1].value, this.keys[i].value, (_time - this.keys[i - 1].time) / (this.keys[i].time - this.keys[i - 1].time));
            }
            return this.keys[this.keys.Length - 1].value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode _key)
        {
            return Engine.keysDown.Contains(_key);
        }

        public static bool GetKey(KeyCode _key)
        {
            return Engine.keysHeld.Contains(_key);
        }
    }

    public static class Application
    {
        public static void OpenURL(string _url)
        {
            // Only records the address; Unity opens it.
            Engine.OpenedUrl = _url;
        }
    }

    public class AsyncOperation
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type _type)
        {
            this.type = _type;
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
