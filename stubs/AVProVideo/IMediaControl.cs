// Stand-in for the video player plug-in's IMediaControl: the playback side of a player.
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        /// <summary>True once the opened video is ready to play.</summary>
        bool CanPlay();
    }
}
