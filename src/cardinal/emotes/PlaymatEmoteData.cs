/*
 * Emote data for the playmat that adds nothing to EmoteData; it only passes the voice attribute to
 * the base constructor.
 */
using cardinal.src.social;
using cardinal.src.social.provider;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.emotes {
    public class PlaymatEmoteData : EmoteData {
        public PlaymatEmoteData(IAttribute<string> avatarVoice)
            : base(avatarVoice) {
        }
    }
}
