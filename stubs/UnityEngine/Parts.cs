// A stand-in of the Unity engine, written for this project: Unity can't run here. Nothing is drawn
// or heard: sounds are recorded by the name of the AudioSource's object, a mixer's levels by their
// names, animation clips are lists of timed events, and a particle effect is its running time.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        /// <summary>The same instances on every read.</summary>
        public Material[] materials = { new Material() };
    }

    /// <summary>
    /// Stands in for a clip and its events: each (time, method) event calls that method on the
    /// object's behaviours. The clip starts when its object is shown or, where Bool names a
    /// parameter, when SetBool sets that parameter to true.
    /// </summary>
    public class Animator : Behaviour
    {
        public string Bool;
        public List<(float Time, string Method)> Events = new List<(float Time, string Method)>();
        float Elapsed = -1;
        int Next;

        public void SetBool(string name, bool value)
        {
            if (value && name == Bool)
            {
                Play();
            }
        }

        void Play()
        {
            Elapsed = 0;
            Next = 0;
        }

        internal override void Shown()
        {
            if (Bool == null)
            {
                Play();
            }
        }

        internal override void Tick()
        {
            if (Elapsed < 0)
            {
                return;
            }
            while (Next < Events.Count && Events[Next].Time <= Elapsed + 1e-4f && IsActive)
            {
                Engine.Send(gameObject, Events[Next++].Method);
            }
            Elapsed = Next < Events.Count ? Elapsed + Time.deltaTime : -1;
        }
    }

    /// <summary>Plays when its object is shown; its time runs while it plays.</summary>
    public class ParticleSystem : Component
    {
        public float time;
        public bool isPlaying;

        public void Play()
        {
            if (!isPlaying)
            {
                time = 0;
                isPlaying = true;
            }
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal override void Shown()
        {
            time = 0;
            isPlaying = true;
        }

        internal override void Tick()
        {
            if (isPlaying)
            {
                time += Time.deltaTime;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Record("sound", name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> Values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            if (!Values.TryGetValue(name, out float Before) || Before != value)
            {
                Engine.Record("level", name, value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return Values.TryGetValue(name, out value);
        }
    }
}
