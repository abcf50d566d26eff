/*
 * Plays a particle burst when the color filter's AnyDisabled value changes from one dirty update
 * to the next.
 */
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ColorFilterSparkles : VersionedSubscriber<ColorFilter>
    {
        private ParticleSystem sparkles;

        /// <summary>
        /// Last AnyDisabled value seen; null means there is no baseline, so the first dirty update
        /// after a model change only records the value.
        /// </summary>
        private bool? cachedDisabled;

        private void Awake()
        {
            sparkles = GetComponent<ParticleSystem>();
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            cachedDisabled = null;
        }

        protected override void dirtyUpdate()
        {
            // For example, false then true plays the burst, while true then true does not.
            if (cachedDisabled.HasValue && cachedDisabled != model.AnyDisabled)
            {
                play();
            }
            cachedDisabled = model.AnyDisabled;
        }

        private void play()
        {
            sparkles.Play();
        }

    }
}
