using solnerex.core.settings.playerPrefs;

namespace solnerex.core.audio.settings
{
    public partial class AudioCategoryVolumePrefDefinition
    {
        /// <summary>
        /// Reads the two entries that Store writes; false, so the default is used, when no volume
        /// is stored. A missing mute entry reads as not muted.
        /// </summary>
        private bool TryGet(string key, out AudioVolume value)
        {
            string volKey;
            string muteKey;
            GetKeys(key, out volKey, out muteKey);
            float volume;
            bool muted;
            if (!PrefStorage.TryGetFloat(volKey, out volume))
            {
                value = Default;
                return false;
            }
            PrefStorage.TryGetBool(muteKey, out muted);
            value = new AudioVolume(volume, muted);
            return true;
        }
    }
}
