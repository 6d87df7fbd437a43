// Stand-in of the Unity engine (not Unity): animation, sound and art, each only remembered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public readonly List<string> Triggers = new List<string>();

        public void SetBool(string name, bool value) { Bools[name] = value; }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> Played = new List<AudioClip>();

        /// <summary>
        /// Unity's PlayOneShot plays the clip; here it is only added to Played, which Host.Show
        /// prints and clears.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyle
    {
    }

    public class ParticleSystem : Component
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    public static class Random
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
