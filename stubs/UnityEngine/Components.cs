// A stand-in for the Unity engine: camera, animator, sound, particles and UI text, with no device
// or renderer behind them.
using System.Collections.Generic;

namespace UnityEngine {

    public class Camera : Behaviour { }

    // Keeps the values the scripts set.
    public class Animator : Behaviour {
        Dictionary<string, int> integers;
        Dictionary<string, bool> bools;

        public void SetInteger(string name, int value) { (integers ??= new Dictionary<string, int>())[name] = value; }
        public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }
        public int GetInteger(string name) => integers != null && integers.TryGetValue(name, out var value) ? value : 0;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object { }

    // Only notes that it played.
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public Color color;
    }
}
