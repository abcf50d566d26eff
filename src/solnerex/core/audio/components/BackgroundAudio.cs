/*
 * Keeps one Channel per name, made the first time either PlayTrack or StopChannel mentions it.
 * Each Channel holds at most one AudioObject, started through AudioController under this
 * component's transform. Playing a different track on a channel stops the old one first. The
 * dictionary has no removal, so a channel, once made, stays listed by GetChannels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.audio.components
{
    /// <summary>
    /// Plays one track per named channel (music, ambient...); a new track on a channel replaces
    /// the one playing there.
    /// </summary>
    public class BackgroundAudio : MonoBehaviour
    {
        private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();

        public void PlayTrack(string channel, string track)
        {
            GetChannel(channel).Play(track);
        }

        public void StopChannel(string channel)
        {
            GetChannel(channel).Stop();
        }

        public IEnumerable<Channel> GetChannels()
        {
            return channels.Values;
        }

        private Channel GetChannel(string name)
        {
            Channel channel;
            // An unknown name gets a new, silent channel, so stopping a channel that never played
            // just adds an empty entry.
            if (!channels.TryGetValue(name, out channel))
            {
                channel = new Channel(transform);
                channels.Add(name, channel);
            }
            return channel;
        }

        public class Channel
        {
            private readonly Transform parent;
            private string track;
            private AudioObject playing;

            public Channel(Transform parent)
            {
                this.parent = parent;
            }

            public void Play(string track)
            {
                // The track already playing on the channel goes on rather than restarting.
                if (playing != null && this.track == track)
                {
                    return;
                }
                // Stop clears the stored track, so it has to run before the new name is stored, or
                // the name would be wiped.
                Stop();
                this.track = track;
                playing = AudioController.Play(track, parent);
            }

            public void Stop()
            {
                if (playing != null)
                {
                    playing.Stop();
                }
                playing = null;
                track = null;
            }
        }
    }
}
