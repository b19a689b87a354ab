// Stand-in for Unity's UnityEngine.AudioSource (keeps the clip and whether it was told to play; plays nothing).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        internal bool playing;

        public AudioClip clip { get; set; }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
