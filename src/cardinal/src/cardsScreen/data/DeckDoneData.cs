/*
 * Holds an optional deck save, which is savable only when one is given, and a hint flag. Its
 * version combines the base version, a hint-change counter and, when savable, the save's version.
 */
using solnerex.core.data.composition;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen.data {
    public class DeckDoneData : VersionedDataComponent {
        public readonly DeckSave SaveData = null;
        public readonly bool Savable = false;

        private ulong hintedVersion = 0;
        private bool hintEnabled = false;

        public DeckDoneData(DeckSave saveData) {
            this.SaveData = saveData;
            this.Savable = (saveData != null);
        }

        public bool HintEnabled {
            get { return hintEnabled; }
            // Each assignment bumps the counter, even one that repeats the current value.
            set {
                hintEnabled = value;
                hintedVersion++;
            }
        }

        public override ulong Version {
            get { return base.Version + hintedVersion + (Savable ? SaveData.Version : 0); }
        }
    }
}
