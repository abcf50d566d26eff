using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.movies.commands
{
	public class LoadFromStreamingAssets : Command, IFailable
	{

		private const int LOADING_ERROR_WWW_PREFIX = 3400000;
		private const int LOADING_ERROR_INVALID_ASSET = 2900010;
		private const int LOADING_ERROR_NO_RESPONSE = 2900020;

		private readonly string filePath;
		private readonly RenderHeads.Media.AVProVideo.MediaPlayer player;
		
		private ErrorInfo status = ErrorInfo.NONE;
		
		public LoadFromStreamingAssets(string filePath)
		{
			this.filePath = filePath;
		}
		
		public LoadFromStreamingAssets(RenderHeads.Media.AVProVideo.MediaPlayer player, string filePath) : this(filePath)
		{
			this.player = player;
		}

		protected override IEnumerator execute()
		{
			var validVideo = player.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, filePath, true);

			if (validVideo)
			{
				bool waiting = true;
				while (waiting)
				{
					waiting = !player.Control.CanPlay();
					yield return null;
				}
			}
			else
			{
				Debug.LogError("Failed to open video from file "+filePath);
				status = new ErrorInfo
				{
					Code = LOADING_ERROR_WWW_PREFIX
				};
			}
		}

		public ErrorInfo Status()
		{
			return status;
		}

		bool IFailable.Completed
		{
			get { return base.Completed; }
		}
	}
}
