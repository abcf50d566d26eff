/*
 * Chooses and starts the match background music on the "Music" channel. Start stops that channel,
 * and Play picks a track from the match options and the playmat, then plays it. The
 * BackgroundAudio lookup is cached on first use.
 */
using System;
using UnityEngine;
using solnerex.core.audio;
using solnerex.core.audio.components;
using solnerex.core;
using hydra.match.effects;

namespace cardinal.src.match
{
	public class PlaymatBackgroundAudio : MonoBehaviour
	{
		[SerializeField]
		private string defaultMusic;
		[SerializeField]
		private string storyMusic;
		[SerializeField]
		private string arenaMusic;
		[SerializeField]
		private string bossMusic;
		[SerializeField]
		private string skyrimMusic;

		private BackgroundAudio _bgAudio;
		private BackgroundAudio bgAudio
		{
			get
			{
				if (_bgAudio == null)
				{
					_bgAudio = Finder.FindOrThrow<BackgroundAudio>();
				}
				return _bgAudio;
			}
		}

		void Start ()
		{
			this.bgAudio.StopChannel ("Music");
		}

		public void Play ()
		{
			HydraMatchData matchData = Finder.FindOrThrow<HydraMatchData> ();
			string musicTrack;

			// Checked first, so a boss match uses bossMusic even when its type is Story or
			// Adventure.
			if (matchData.Options.IsBoss)
			{
				musicTrack = bossMusic;
			}
			else if (matchData.Options.Type == BackgroundAudioType.Story)
			{
				musicTrack = storyMusic;
			}
			else if (matchData.Options.Type == BackgroundAudioType.Adventure)
			{
				musicTrack = arenaMusic;
			}
			else
			{
				string playmatFlavor = matchData.Entities.Playmat.GetOne<cardinal.match.data.PlaymatRenderingData>().Flavor;

				// Any non-empty playmat flavor selects skyrimMusic; only an empty or null flavor
				// gives defaultMusic.
				if (! String.IsNullOrEmpty(playmatFlavor))
				{
					musicTrack = skyrimMusic;
				}
				else
				{
					musicTrack = defaultMusic;
				}
			}

			this.bgAudio.PlayTrack ("Music", musicTrack);
		}
	}
}
