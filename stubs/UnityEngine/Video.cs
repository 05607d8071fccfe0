// Stand-in for the Unity engine: VideoPlayer. Nothing is shown; the game times a played video
// by its clip's length. A player whose clip the prefab file could not give (video
// clips are art) has a blank clip of length 0, so a video the game waits for ends at once.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        VideoClip m_Clip;

        public VideoClip clip { get { return m_Clip ?? (m_Clip = new VideoClip { name = "blank" }); } set { m_Clip = value; } }
        public void Play() { }
    }
}
