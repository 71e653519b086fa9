// Stand-in for Unity 4's UnityEngine AudioClip, AudioSource and AudioListener (nothing is heard; plays are printed):
// written from the game's calls and Unity's documented behaviour; not Unity's code.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float seconds;

        /// <summary>For the host: a named clip of that many seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            seconds = length;
        }

        public float length { get { return seconds; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        /// <summary>Prints "sound: &lt;clip&gt;" unless AudioListener.pause.</summary>
        public void Play()
        {
            if (clip == null || AudioListener.pause) return;
            Engine.Print("sound: " + clip.name);
        }

        public void Stop()
        {
            if (clip != null) Engine.Print("sound stopped: " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
