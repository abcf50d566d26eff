// Stand-in for the video player plug-in's player component. Nothing is decoded here: a file that
// exists opens and can play at once.
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
            RelativeToStreamingAssetsFolder,
        }

        private sealed class Playback : IMediaControl
        {
            public bool Opened;

            public bool CanPlay()
            {
                return Opened;
            }
        }

        private readonly Playback playback = new Playback();

        public IMediaControl Control
        {
            get { return playback; }
        }

        /// <summary>False when there is no file at the path.</summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            if (location == FileLocation.RelativeToStreamingAssetsFolder)
                path = Path.Combine(Application.streamingAssetsPath, path);
            playback.Opened = File.Exists(path);
            return playback.Opened;
        }
    }
}
