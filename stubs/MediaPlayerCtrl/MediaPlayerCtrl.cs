// Stand-in for the movie-player plug-in's player component. No video is decoded here: the player
// stays NOT_READY and has no texture.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        PLAYING,
        PAUSED,
    }

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return state;
    }

    public Texture GetVideoTexture()
    {
        return null;
    }
}
