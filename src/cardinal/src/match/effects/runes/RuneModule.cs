/*
 * Base for rune glow modules: each enabled module registers itself with the scene's RuneController
 * and unregisters when disabled or destroyed. Subclasses supply colors, speed limits, layer and a
 * per-rune intensity, which GetIntensityForRune exposes.
 */
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    abstract class RuneModule : MonoBehaviour, IRuneModule {
        private RuneController controller;

        public abstract Color CoreColor { get; }
        public abstract Color BorderColor { get; }
        public abstract float SpeedLimitIn { get; }
        public abstract float SpeedLimitOut { get; }
        public abstract int Layer { get; }
        protected abstract float getIntensityForRune(Rune rune);

        protected RuneModule() { }
        
        void OnEnable()
        {
            controller = RuneController.Find();
            controller.AddModule(this);
        }

        void OnDisable()
        {
            if(controller != null) {
                controller.RemoveModule(this);
            }
        }

        /// <summary>
        /// Destroying an enabled module calls OnDisable first, so RemoveModule is called a second
        /// time here.
        /// </summary>
        void OnDestroy()
        {
            if(controller != null) {
                controller.RemoveModule(this);
            }
        }

        public float GetIntensityForRune(Rune rune) {
            return getIntensityForRune(rune);
        }
    }
}
