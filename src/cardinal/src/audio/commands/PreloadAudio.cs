using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.bundles;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.audio.commands
{
	/// <summary>
	/// Loads the bundled clips of audio IDs ahead of playback and holds them until Release.
	/// With no CardinalAudioResolver in the scene there is nothing to load and it completes at once.
	/// </summary>
	public class PreloadAudio : Command
	{
		private readonly string[] sounds;
		private readonly List<AssetRequest<AudioClip>> clips = new List<AssetRequest<AudioClip>>();

		public PreloadAudio(params string[] sounds)
		{
			this.sounds = sounds;
		}

		protected override IEnumerator execute()
		{
			CardinalAudioResolver resolver;
			if (Finder.TryFind(out resolver))
			{
				foreach (var sound in sounds)
				{
					if (!string.IsNullOrEmpty(sound))
					{
						resolver.GetAssetRequests(sound, clips);
					}
				}
				foreach (var clip in clips)
				{
					while (!clip.Completed)
					{
						yield return null;
					}
					clip.Ref();
				}
			}
		}

		public void Release()
		{
			if (Completed)
			{
				foreach (var clip in clips)
				{
					clip.DeRef();
				}
			}
			clips.Clear();
		}
	}
}
