/*
 * Each frame, once the source player is paused or playing and has a video texture, makes that
 * texture the main texture of this object's MeshRenderer material.
 */
using UnityEngine;

public class VideoCopyTexture : MonoBehaviour
{
	public MediaPlayerCtrl m_srcVideo;

	void Start()
	{
	}
	void Update()
	{
		if (m_srcVideo != null)
		{
			if(m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED ||
                m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
			{
                // The texture is compared first, so the material is only written when the player
                // hands out a different texture.
                if (m_srcVideo.GetVideoTexture() != null && transform.GetComponent<MeshRenderer>().material.mainTexture != m_srcVideo.GetVideoTexture())
                {
                    transform.GetComponent<MeshRenderer>().material.mainTexture = m_srcVideo.GetVideoTexture();

                }
            }

		} 
	}
}
