// Stand-in for the Unity engine, not the engine: animator states, sounds and art, which only print or hold names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        // Set by the scene: each state's clip length (1 s unless named here) and its animation event.
        public Dictionary<string, float> clipLength = new Dictionary<string, float>();
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public string state;
        private float startTime;

        public void Play(string stateName)
        {
            state = stateName;
            startTime = Time.time;
            if (events.TryGetValue(stateName, out string method))
                gameObject.SendMessage(method);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            float length = clipLength.GetValueOrDefault(state ?? "", 1f);
            return new AnimatorStateInfo { playing = Time.time - startTime < length ? state : null };
        }
    }

    public struct AnimatorStateInfo
    {
        internal string playing;

        public bool IsName(string name)
        {
            return playing == name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("♪ " + clip.name);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
