/*
 * Waits for match data to initialize, then picks a prefab for the selected tray level, falling
 * back to the player's current level when the tray is -1. Pass-and-play matches, or a search that
 * leaves Prefab null, use the default target. The instance is destroyed once the match data stops
 * being initialized.
 */
namespace zen.src.level {
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using global::zen.match;
    using global::zen.src.challenges;
    using UnityEngine;
    
    public class InstantiateByLevel : TriggeredInstantiator {
        [SerializeField]
        private List<LevelInstantiator> targetList = null;
        [SerializeField]
        private GameObject defaultTarget = null;

        private IEnumerator Start() {
            ZenMatchData zen = Finder.FindOrThrow<ZenMatchData>();
            var m = Finder.FindOrThrow<MatchModel>();
            var matchType = m.MatchType;
            
            while (!zen.Initialized) {
                yield return null;
            }
            int rootLevel = preferences.Prefs.SelectedTray.Get().Get();

			// A tray value of -1 means none is selected, so the level computed from completed
			// challenges is used instead.
			if (rootLevel == -1) {
				rootLevel = Finder.FindOrThrow<LevelUtil>().GetCurrentLevel().Level;
			}

			foreach (LevelInstantiator li in this.targetList) {
				if (li.Level == rootLevel) {
					this.Prefab = li.Target;
					break;
				}
			}
			
			if (this.Prefab != null && matchType != hydra.enums.MatchType.PassAndPlay) {
				this.Instantiate();
			} else {
				this.Prefab = this.defaultTarget;
				this.Instantiate();
			}

			while (zen.Initialized) {
				yield return null;
			}

            this.DestroyInstance();
        }
    }
}
