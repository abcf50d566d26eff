/*
 * Maps a ScreenSettings preference onto three stored values under the base key, with "Width",
 * "Height" and "Windowed" suffixes. The default comes from the constructor arguments, and
 * createSetting wires load, store and delete into the setting.
 */
using System.Collections.Generic;
using solnerex.core.settings.playerPrefs;
using solnerex.core.settings.playerPrefs.definitions;

namespace solnerex.core.video.settings{

    /// <summary>
    /// The screen settings as a system preference, kept as three values: "screenWidth",
    /// "screenHeight" and "screenWindowed". It reads as absent unless all three are stored.
    /// </summary>
    public class ScreenPrefsDefinition : PrefDefinition<ScreenSettings>{

        public ScreenPrefsDefinition(ScreenResolution resolution, bool isWindowed)
            : base("screen", false, new ScreenSettings(resolution, isWindowed)){
        }

        protected override PrefSetting<ScreenSettings> createSetting(){
            return new PrefSetting<ScreenSettings>(Key, Default, load, store, delete, EqualityComparer<ScreenSettings>.Default);
        }

        static bool load(string key, out ScreenSettings value){
            int width, height;
            bool windowed;
            // The && chain stops at the first missing value, so one missing part makes the whole
            // setting absent even when the others are stored.
            if(PrefStorage.TryGetInt(key + "Width", out width) && PrefStorage.TryGetInt(key + "Height", out height) && PrefStorage.TryGetBool(key + "Windowed", out windowed)){
                value = new ScreenSettings(new ScreenResolution(width, height), windowed);
                return true;
            }
            // The out value must be assigned even on failure; the false return tells the caller
            // nothing was loaded.
            value = default(ScreenSettings);
            return false;
        }

        static void store(string key, ScreenSettings value){
            PrefStorage.SetInt(key + "Width", value.Resolution.Width);
            PrefStorage.SetInt(key + "Height", value.Resolution.Height);
            PrefStorage.SetBool(key + "Windowed", value.IsWindowed);
        }

        static void delete(string key){
            // All three parts are removed together, so a later load cannot find a partial set.
            PrefStorage.DeleteKey(key + "Width");
            PrefStorage.DeleteKey(key + "Height");
            PrefStorage.DeleteKey(key + "Windowed");
        }
    }
}
