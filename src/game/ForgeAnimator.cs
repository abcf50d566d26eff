namespace game
{
    using System.Collections;
    using solnerex.core.archetypes;
    using UnityEngine;

    /// <summary>
    /// Provide an interface for driving a forge animation.
    /// </summary>
    public class ForgeAnimator : MonoBehaviour
    {
        /// <summary>
        /// Root animation of the forge.
        /// </summary>
        [SerializeField]
        private Animation root = null;

        /// <summary>
        /// Reference to clean start card model.
        /// </summary>
        [SerializeField]
        private GameObject startCardBack = null;

        /// <summary>
        /// Instantiator for start card in Melt 1.
        /// </summary>
        [SerializeField]
        private TriggeredInstantiator startCardInstantiator = null;

        /// <summary>
        /// Reference to instantiated start renderer, Melt 1 only.
        /// </summary>
        private SubscriptionProvider startCardRender;

        /// <summary>
        /// Instantiator for end card in Forge 1.
        /// </summary>
        [SerializeField]
        private TriggeredInstantiator endCardInstantiator = null;

        /// <summary>
        /// Reference to instantiated end renderer, Forge 1 only.
        /// </summary>
        private SubscriptionProvider endCardRender;

        /// <summary>
        /// Reference to start ore model.
        /// </summary>
        [SerializeField]
        private GameObject startOre = null;

        /// <summary>
        /// Reference to end ore model.
        /// </summary>
        [SerializeField]
        private GameObject endOre = null;
        
        /// <summary>
        /// Static instance of forge animation.
        /// </summary>
        private static ForgeAnimator instance;
        
        /// <summary>
        /// Gets a value indicating whether forge animator is busy.
        /// </summary>
        public bool Busy
        {
            get
            {
                // An inactive root reports not busy even if an animation is queued, which lets
                // Stop end the play loop.
                return this.root.gameObject.activeInHierarchy && this.root.isPlaying;
            }
        }

        /// <inheritdoc cref="MonoBehaviour.OnDestroy"/>
        private void OnDestroy()
        {
            // Clears the cached singleton so Find looks it up again rather than returning a
            // destroyed object.
            instance = null;
        }

        /// <inheritdoc cref="MonoBehaviour.Awake"/>
        private void Awake()
        {
            // Starts hidden so nothing shows until one of the Play methods activates the root.
            this.Stop();
        }

        /// <summary>
        /// Initiate a Forge 1 animation.
        /// </summary>
        /// <param name="card">Card to forge for cost.</param>
        public void PlayForgeOne(ArchetypeComponent card)
        {
            // The root must be active before setup and Play, because Animation does not play on an
            // inactive object.
            this.root.gameObject.SetActive(true);
            this.setForgeOne(card);
            // Each call starts a new coroutine; overlapping calls leave several play loops waiting
            // on the same root.
            this.StartCoroutine(this.play());
        }

        /// <summary>
        /// Initiate a Melt 1 animation.
        /// </summary>
        /// <param name="card">Card to melt for value.</param>
        public void PlayMeltOne(ArchetypeComponent card)
        {
            this.root.gameObject.SetActive(true);
            this.setMeltOne(card);
            this.StartCoroutine(this.play());
        }

        /// <summary>
        /// Initiate a Melt all animation.
        /// </summary>
        public void PlayMeltAll()
        {
            this.root.gameObject.SetActive(true);
            this.setMeltAll();
            this.StartCoroutine(this.play());
        }

        /// <summary>
        /// Play the animation.
        /// </summary>
        /// <returns>Enumerated action.</returns>
        private IEnumerator play()
        {
            this.root.Play();

            while (this.Busy)
            {
                yield return null;
            }

            // Hides the forge once the clip ends, restoring the state Awake sets.
            this.Stop();
        }

        /// <summary>
        /// Stop the animation.
        /// </summary>
        public void Stop()
        {
            this.root.Stop();
            this.root.gameObject.SetActive(false);
        }

        /// <summary>
        /// Configure animator to play Melt 1 animation.
        /// </summary>
        /// <param name="card">Card to melt.</param>
        private void setMeltOne(ArchetypeComponent card)
        {
            if (this.startCardRender == null)
            {
                // The card renderer is created lazily on first use and reused for every later
                // melt.
                this.startCardInstantiator.Instantiate(out this.startCardRender);
            }

            this.startCardRender.gameObject.SetActive(true);
            this.startCardRender.Data = card;

            // The other mode's card may never have been created, hence the null check.
            if (this.endCardRender != null)
            {
                this.endCardRender.gameObject.SetActive(false);
            }

            // Melt 1 shows a card turning into ore, so only the end ore is visible at start.
            this.startCardBack.SetActive(false);
            this.startOre.SetActive(false);
            this.endOre.SetActive(true);
        }

        /// <summary>
        /// Configure animator to play Forge 1 animation.
        /// </summary>
        /// <param name="card">Card to forge.</param>
        private void setForgeOne(ArchetypeComponent card)
        {
            if (this.endCardRender == null)
            {
                // Created once and reused, like the start card renderer.
                this.endCardInstantiator.Instantiate(out this.endCardRender);
            }

            this.endCardRender.gameObject.SetActive(true);
            this.endCardRender.Data = card;

            if (this.startCardRender != null)
            {
                this.startCardRender.gameObject.SetActive(false);
            }

            this.startCardBack.SetActive(false);
            // Forge 1 reverses melt: start ore shown, end ore hidden.
            this.startOre.SetActive(true);
            this.endOre.SetActive(false);
        }

        /// <summary>
        /// Configure animator to play Melt all animation.
        /// </summary>
        private void setMeltAll()
        {
            if (this.endCardRender != null)
            {
                this.endCardRender.gameObject.SetActive(false);
            }

            if (this.startCardRender != null)
            {
                this.startCardRender.gameObject.SetActive(false);
            }

            // Melt all uses the plain card back rather than a rendered card.
            this.startCardBack.SetActive(true);
            this.startOre.SetActive(false);
            this.endOre.SetActive(true);
        }

        /// <summary>
        /// Get a reference to the forge animator singleton.
        /// </summary>
        /// <returns>Forge animator instance.</returns>
        public static ForgeAnimator Find()
        {
            if (instance == null)
            {
                // Cached until OnDestroy clears it.
                instance = GameObjectUtil.Find<ForgeAnimator>();
            }

            return instance;
        }
    }
}
