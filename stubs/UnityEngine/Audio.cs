// Stand-in for Unity's engine (AudioSource, AudioClip): nothing is played; a sound that starts or stops is told to the host
// (StubHost.Print). Only the members the game uses.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            StubHost.Print("sound: " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying) StubHost.Print("sound stopped: " + clip?.name);
            isPlaying = false;
        }
    }
}
