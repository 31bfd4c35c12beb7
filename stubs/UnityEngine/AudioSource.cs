// Stand-in for the Unity engine's AudioSource: nothing is heard, only whether it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
