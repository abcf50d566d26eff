/*
 * Shows one effect's amount in an optional label. Setting Model to a different reference flags a
 * refresh, and the next Update rewrites the label: "-N" for damage, "+N" for heal, blank for any
 * other effect or a missing amount.
 */
using System;
using UnityEngine;

namespace game.src.match.history {
    public class MatchHistoryEffectRender : MonoBehaviour {
        [SerializeField]
        private FreeTypePluginTextArea optionalLabel;

        /// <summary>
        /// Amounts are printed as absolute values, so a damage amount of 5 or of -5 both read "-5".
        /// </summary>
        private const string DAMAGE_FORMAT = "-{0}";
        private const string HEAL_FORMAT = "+{0}";

        private PlayHistoryEffect model;
        private bool dirty;

        /// <summary>
        /// Assigning the same reference again does nothing, so the label is rebuilt only on a real
        /// change.
        /// </summary>
        public PlayHistoryEffect Model {
            get { return model; }
            set {
                if(model != value) {
                    model = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Clears the label so nothing shows before the first model arrives.
        /// </summary>
        private void Awake() {
            setLabel(null);
        }

        private void setLabel(string text) {
            if(optionalLabel != null) optionalLabel.Text = text;
        }

        private void Update() {
            if(dirty) dirtyUpdate();
        }

        private void dirtyUpdate() {
            dirty = false;

            // Amount is nullable, so the int casts below are reached only once a value is present.
            if(Model.Amount != null) {
                switch(Model.EffectType)
                {
                    case Effect.Damage:
                        setLabel(string.Format(DAMAGE_FORMAT, Math.Abs((int)Model.Amount)));
                        break;

                    case Effect.Heal:
                        setLabel(string.Format(HEAL_FORMAT, Math.Abs((int)Model.Amount)));
                        break;

                    default:
                        setLabel(null);
                        break;
                }
            } else {
                setLabel(null);
            }
        }
    }
}
