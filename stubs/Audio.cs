// Stand-in for the engine's sound: sources record what they play, the mixer keeps its exposed
// levels. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool GetFloat(string name, out float value) { return levels.TryGetValue(name, out value); }
        public bool SetFloat(string name, float value) { levels[name] = value; return true; }
    }
}
