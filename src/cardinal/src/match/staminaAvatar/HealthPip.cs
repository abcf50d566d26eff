/*
 * Represents one radial health pip: Set shows or hides its filling and, when animated, plays the
 * add or remove particle effect. Awake stops both effects, keeps them from playing on awake and
 * hides them. The playParticleEffect coroutine shows an effect only while it plays. Whole starts
 * false, matching the hidden filling.
 */
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    public class HealthPip : MonoBehaviour, IRadialPip
    {
        [SerializeField]
        private GameObject filling;

        [SerializeField]
        private ParticleSystem removeEffect;
        [SerializeField]
        private ParticleSystem addEffect;

        private void Awake()
        {
            filling.SetActive(false);

            var removeMain = removeEffect.main;
            removeMain.playOnAwake = false;
            removeEffect.Stop();
            removeEffect.gameObject.SetActive(false);

            var addMain = addEffect.main;
            addMain.playOnAwake = false;
            addEffect.Stop();
            addEffect.gameObject.SetActive(false);
        }

        public bool Whole { get; private set; }

        public void Set(bool whole, bool animated)
        {
            // Setting the state the pip already has does nothing, so repeated calls never replay
            // an effect.
            if(Whole != whole)
            {
                Whole = whole;
                filling.SetActive(Whole);

                if(animated)
                {
                    if(whole)
                    {
                        StartCoroutine(playParticleEffect(addEffect));
                    }
                    else
                    {
                        StartCoroutine(playParticleEffect(removeEffect));
                    }
                }
            }
        }

        private System.Collections.IEnumerator playParticleEffect(ParticleSystem particleSystem)
        {
            particleSystem.gameObject.SetActive(true);
            particleSystem.Play();
            // Polls once per frame until the particle system stops, then hides its object again;
            // the coroutine runs on this component, so it stops if this object is disabled.
            while(particleSystem.isPlaying)
            {
                yield return null;
            }
            particleSystem.gameObject.SetActive(false);
        }

        /// <summary>
        /// These explicit interface members return this component's own GameObject and Transform.
        /// </summary>
        GameObject IGameObject.gameObject
        {
            get
            {
                return gameObject;
            }
        }

        Transform IGameObject.transform
        {
            get
            {
                return transform;
            }
        }
    }
}
