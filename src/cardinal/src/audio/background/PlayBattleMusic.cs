/*
 * Picks battle music for the current match and plays one track on each configured audio channel.
 * TriggerBattleMusic turns the match options into a mood. Each ChannelConfig then maps that mood
 * to its own track name and asks BackgroundAudio to play it on its channel.
 */
using cardinal.src.match;
using solnerex.core;
using solnerex.core.audio.components;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.audio.background
{
    public class PlayBattleMusic : MonoBehaviour
    {
        /// <summary>
        /// The inspector default holds a single Music channel; with an empty or null list,
        /// TriggerBattleMusic does nothing.
        /// </summary>
        [SerializeField] private List<ChannelConfig> config = new List<ChannelConfig> {
			new ChannelConfig {
				Channel = "Music",
				BossTrack = "PlaymatBoss",
				StoryTrack = "PlaymatStory",
				ArenaTrack = "PlaymatArena",
				DefaultTrack = "PlaymatDefault",
			}
		};

		/// <summary>BackgroundAudio must exist and be remembered already and the HydraMatchData must have be initalized</summary>
		public void TriggerBattleMusic()
		{
			if (config != null && config.Count > 0)
			{
				var mood = ChannelConfig.Mood.DEFAULT;
				HydraMatchData matchData;
				Finder.TryFind(out matchData);
				// Boss takes precedence over the match type, so a boss match of type Story plays
				// the boss track; types other than Story and Adventure keep DEFAULT.
				if (matchData.Options.IsBoss) { mood = ChannelConfig.Mood.Boss;  }
				else if (matchData.Options.Type == BackgroundAudioType.Story) { mood = ChannelConfig.Mood.Story; }
				else if (matchData.Options.Type == BackgroundAudioType.Adventure) { mood = ChannelConfig.Mood.Arena; }

				var bg = Finder.FindOrThrow<BackgroundAudio>();
				foreach(var channelConfig in config)
				{
					channelConfig.Play(bg, mood);
				}
            }
		}

		[System.Serializable]
		public class ChannelConfig
		{
			public string Channel = "Music";
			public string ArenaTrack = "PlaymatArena";
			public string BossTrack = "PlaymatBoss";
			public string StoryTrack = "PlaymatStory";
			public string DefaultTrack = "PlaymatDefault";

			public void Play(BackgroundAudio player, Mood mood)
			{
				string trackName;
				// DEFAULT and any unlisted value both fall back to DefaultTrack.
				switch (mood)
				{
					case Mood.Arena:
						trackName = ArenaTrack;
						break;
					case Mood.Boss:
						trackName = BossTrack;
						break;
					case Mood.Story:
						trackName = StoryTrack;
						break;
					case Mood.DEFAULT:
					default:
						trackName = DefaultTrack;
						break;
				}
				player.PlayTrack(Channel, trackName);
			}

			public enum Mood
			{
				DEFAULT,
				Arena,
				Boss,
				Story,
			}
		}
    }
}
