/*
 * Command that puts one AvatarLine for an emote into an EmoteData queue and finishes in the same
 * step. Playback is left to whatever drains that queue.
 */
using System.Collections;
using solnerex.core.commands;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.emotes {
    internal class PlayLocalEmote : Command {
        private EmoteData data;
        private Emotes emote;

        public PlayLocalEmote(EmoteData emoteData, Emotes emote) {
            // A null emoteData is only logged; it is still stored.
            if( emoteData == null ) {
                Debug.Log("NULL EMOTEDATA");
            }
            data = emoteData;
            this.emote = emote;
        }

        protected override IEnumerator execute() {
            // For PlayerEmoteData this line is dropped while the player is blocked.
            data.Enqueue(new AvatarLine(emote));
            yield break;
        }
    }
}
