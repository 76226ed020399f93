// Stand-in for UnityEngine.Video.VideoPlayer: state only; no video is decoded, so it has no frames and ends at once.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public bool isPlaying { get; private set; }
        public Texture texture { get { return null; } }
        public long frame { get { return 0; } }
        public ulong frameCount { get { return 0; } }

        public void Prepare() { }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
