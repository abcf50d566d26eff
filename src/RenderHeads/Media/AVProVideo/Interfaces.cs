namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Codes are spaced by hundreds. None is zero and means no error.
	/// </summary>
	public enum ErrorCode
	{
		None = 0,
		LoadFailed = 100,
		DecodeFailed = 200
	}

	/// <summary>
	/// Count equals the number of platforms listed before it. Unknown is 100 so it stays outside
	/// that range.
	/// </summary>
	public enum Platform
	{
		Windows,        // WinRT and StandAlone
		MacOSX,
		iOS,
		tvOS,
		Android,
		WindowsPhone,
		WindowsUWP,     // UWP Desktop and HoloLens apps
		WebGL,
		Count,
		Unknown = 100,
	}

	/// <summary>
	/// How colour and alpha share one video frame: not packed, stacked vertically, or side by side.
	/// </summary>
	public enum AlphaPacking
	{
		None,
		TopBottom,
		LeftRight,
	}

	/// <summary>
	/// How the two eye views share one video frame: not packed, stacked vertically, or side by
	/// side.
	/// </summary>
	public enum StereoPacking
	{
		None,
		TopBottom,
		LeftRight,
	}

	public enum Orientation
	{
		Landscape,
		LandscapeFlipped,
		Portrait,
		PortraitFlipped
	}

	public interface IMediaInfo
	{
		float GetDurationMs();
		int GetVideoWidth();
		int GetVideoHeight();
		float GetVideoFrameRate();
		float GetVideoDisplayRate();	// This may be different to frame rate. E.g. video file might be encoded at 30fps but is flagged to be displayed at 60fps
        bool HasVideo();
        bool HasAudio();

        int GetAudioTrackCount();
        string GetCurrentAudioTrackId();
        int GetCurrentAudioTrackBitrate();

        int GetVideoTrackCount();
        string GetCurrentVideoTrackId();
        int GetCurrentVideoTrackBitrate();

		string GetPlayerDescription();
		bool PlayerSupportsLinearColorSpace();		// Some low end android devices don't support HW decoders in linear color space

		bool IsPlaybackStalled();

		float[] GetTextureTransform();
	}

	public interface IMediaProducer
	{
		UnityEngine.Texture GetTexture(int index = 0);
		int GetTextureFrameCount();
		long GetTextureTimeStamp();
		bool RequiresVerticalFlip();
	}

    public interface IMediaSubtitles
    {
        bool LoadSubtitlesSRT(string data);

        int GetSubtitleIndex();
        string GetSubtitleText();
    }

	public interface IMediaPlayer
	{
		void Update();
		void Render();
	}

	public static class Windows
	{
		public enum VideoApi
		{
			MediaFoundation,
			DirectShow
        }

		/// <summary>
		/// Audio output device names as these headsets report them. A name only matches when the
		/// text is the same.
		/// </summary>
		public const string AudioDeviceOutputName_Vive = "HTC VIVE USB Audio";
		public const string AudioDeviceOutputName_Rift = "Rift Audio";
	}
}
