/*
 * Defines an AudioVolume preference that is persisted as two separate stored entries, a float for
 * the volume and a bool for the mute flag. The entries' names come from the setting key run
 * through a pair of format strings. createSetting hands Store and DeleteKeys to a PrefSetting,
 * together with TryGet, so that the setting reads, writes and removes that key pair. Volume
 * exposes the current mute-aware level.
 */
using solnerex.core.settings.playerPrefs;
using solnerex.core.settings.playerPrefs.definitions;

namespace solnerex.core.audio.settings
{
    public partial class AudioCategoryVolumePrefDefinition : PrefDefinition<AudioVolume>
    {
        /// <summary>
        /// Format strings that turn the setting key into the stored volume and mute entry names.
        /// </summary>
        private readonly string volumeFormat;

        private readonly string muteFormat;

        public readonly string Category;

        public AudioCategoryVolumePrefDefinition(string category)
            : this(category, 1f)
        {
        }

        /// <summary>
        /// With category "music", the key is "audio.music", so the entries become
        /// "audio.music.volume" and "audio.music.muted".
        /// </summary>
        public AudioCategoryVolumePrefDefinition(string category, float defaultVolume)
            : base(string.Format("audio.{0}", category), false, new AudioVolume(defaultVolume, false), null,
                null)
        {
            Category = category;
            volumeFormat = "{0}.volume";
            muteFormat = "{0}.muted";
        }

        /// <summary>
        /// Here the given volume and mute keys are appended straight after the setting key, with no
        /// separator placed between them.
        /// </summary>
        public AudioCategoryVolumePrefDefinition(string category, string volumeKey, string muteKey, float defaultVolume)
            : base(volumeKey, false, new AudioVolume(defaultVolume, false), null, null)
        {
            Category = category;
            volumeFormat = "{0}" + volumeKey;
            muteFormat = "{0}" + muteKey;
        }

        public float Volume {
            // Goes through the setting's current AudioVolume, so a muted category reports 0
            // whatever volume is stored.
            get { return Get().Get().Volume; }
        }

        protected override PrefSetting<AudioVolume> createSetting()
        {
            // The default comparer for the struct compares its fields, so values differing only in
            // the mute flag count as different.
            return new PrefSetting<AudioVolume>(Key, Default, TryGet, Store,
                DeleteKeys, System.Collections.Generic.EqualityComparer<AudioVolume>.Default);
        }

        private void Store(string key, AudioVolume value)
        {
            string volKey;
            string muteKey;
            GetKeys(key, out volKey, out muteKey);
            PrefStorage.SetFloat(volKey, value.StoredVolume);
            PrefStorage.SetBool(muteKey, value.Muted);
        }

        /// <summary>
        /// Store and DeleteKeys both use this helper, so they always act on the same pair of
        /// entries.
        /// </summary>
        private void GetKeys(string key, out string volKey, out string muteKey)
        {
            volKey = string.Format(volumeFormat, key);
            muteKey = string.Format(muteFormat, key);
        }

        private void DeleteKeys(string key)
        {
            string volKey;
            string muteKey;
            GetKeys(key, out volKey, out muteKey);
            PrefStorage.DeleteKey(volKey);
            PrefStorage.DeleteKey(muteKey);
        }
    }
}
