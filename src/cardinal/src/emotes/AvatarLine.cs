/*
 * A line an avatar says: display text plus a sound key, with a Completed flag that only ever goes
 * from false to true.
 */
using solnerex.core;
using solnerex.core.localization;

namespace cardinal.src.emotes
{
    public class AvatarLine
    {
        public readonly LocalizedString Display;
        public readonly string Sound;

        public AvatarLine(LocalizedString locString)
        {
            Display = locString;
            // The localization key doubles as the sound name.
            Sound = locString.Key;
        }

        public AvatarLine(hydra.enums.Emotes emote)
        {
            // The display key is the emote's localization key with .display appended.
            Display = (LocalizedString)(EnumUtil.GetLocalizationKey(emote) + ".display");
            Sound = EmoteRenderer.GetEmoteSound(emote);
        }

        public bool Completed { get; private set; }

        public void SignalComplete()
        {
            Completed = true;
        }
    }
}
