/*
 * Picks the single most important effect from a list and shows only its icon renderer. SetEffects
 * ranks effects as Kill, then Shackle, then Damage, then all other types; within a type, larger
 * amounts come first and missing amounts last. It flags a refresh only when the chosen effect
 * changes. Update then activates the renderer mapped to that effect's type, hides the rest and
 * hands the effect to it. The inspector's icons array becomes a dictionary in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace game.src.match.history {
    public class MatchHistoryEffectsRender : MonoBehaviour {
        [SerializeField]
        private IconPair[] icons;

        /// <summary>
        /// Keys must be unique, because Awake uses Add, which throws on a second IconPair with the
        /// same type.
        /// </summary>
        private readonly Dictionary<Effect, MatchHistoryEffectRender> iconMap = new Dictionary<Effect, MatchHistoryEffectRender>();

        private PlayHistoryEffect model;
        private bool              dirty;

        /// <summary>
        /// Ties keep the earlier item, since only a strictly negative comparison replaces best. An
        /// empty list leaves best null, which hides every icon. Example: Damage 3 followed by
        /// Damage 7 picks Damage 7, and a Kill anywhere beats both.
        /// </summary>
        public void SetEffects(IList<PlayHistoryEffect> effects) {
            PlayHistoryEffect best = null;

            foreach(var item in effects) {
                if(sort(item, best) < 0) best = item;
            }

            if(model != best) {
                model = best;
                dirty = true;
            }
        }

        private void Awake() {
            if(icons != null) {
                foreach(var item in icons) {
                    iconMap.Add(item.Type, item.Renderer);
                }
            }

            // Runs once straight away so every icon starts hidden until effects are set.
            dirtyUpdate();
        }

        private void Update() {
            if(dirty) dirtyUpdate();
        }

        private void dirtyUpdate() {
            dirty = false;

            MatchHistoryEffectRender active;
            // An effect type with no entry in iconMap leaves active null, which hides every icon.
            if(model == null) active = null;
            else iconMap.TryGetValue(model.EffectType, out active);

            foreach(var item in iconMap) {
                if(item.Value != null) item.Value.gameObject.SetActive(item.Value == active);
            }

            if(active != null) active.Model = model;
        }

        /// <summary>
        /// Comparator where a negative result means a ranks before b; null entries rank after any
        /// effect.
        /// </summary>
        private int sort(PlayHistoryEffect a, PlayHistoryEffect b) {
            if(object.ReferenceEquals(a, b)) return 0;
            if(a == null) return 1;
            if(b == null) return -1;

            var type = sort(a.EffectType, b.EffectType);
            if(type != 0) return type;
            return sort(a.Amount, b.Amount);
        }

        private int sort(int? a, int? b) {
            if(!a.HasValue && !b.HasValue) return 0;
            if(!a.HasValue) return 1;
            if(!b.HasValue) return -1;
            // Arguments are reversed to sort in descending order: a=7 and b=3 give 3.CompareTo(7)
            // = -1, so 7 ranks first.
            return b.Value.CompareTo(a.Value);
        }

        private int sort(Effect a, Effect b) {
            if(a == b) return 0;

            var sa = sortScore(a);
            var sb = sortScore(b);
            return sa.CompareTo(sb);
        }

        /// <summary>
        /// A lower score ranks first; all unlisted effects share the last score, so among them only
        /// Amount decides.
        /// </summary>
        private int sortScore(Effect effect) {
            switch(effect) {
                case Effect.Kill:
                    return 1;
                case Effect.Shackle:
                    return 2;
                case Effect.Damage:
                    return 3;
                default:
                    return int.MaxValue;
            }
        }

        [Serializable]
        public class IconPair {
            public Effect Type;
            public MatchHistoryEffectRender Renderer;
        }
    }
}
