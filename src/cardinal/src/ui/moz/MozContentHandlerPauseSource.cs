using cardinal.src.match;
using solnerex.core.ui.moz;
using System.Collections;
using UnityEngine;

namespace cardinal.src.ui.moz
{
    /// <summary>
    /// Allows times spent in the screen to be charged to the <see cref="PauseTimePool"/> much in the same way 
    /// the times spent in each panel is charged in the <see cref="MozContentHandlerTimeSource"/>
    /// </summary>
    public class MozContentHandlerPauseSource : CardinalMozContentHandler, IPausePoolSource
    {
        /// <summary>
        /// Pause this long when we are active screen in script mode.
        /// </summary>
        [SerializeField]
        private float activePauseTime = 5f;

        /// <summary>
        /// Pause this long when transitioning screens in script mode.
        /// </summary>
        [SerializeField]
        private float transitionPauseTime = 1f;

        /// <summary>
        /// How much time we have left overs.
        /// </summary>
        float pooledTime;

        /// <summary>
        /// The pause pool.
        /// </summary>
        PauseTimePool pausePool;

        protected override void Start()
        {
            base.Start();
            StartCoroutine( configurePausePool() );
        }

        /// <summary>
        /// Waits for the match model to initialize, since the match type is only read after that;
        /// only scripted (tutorial) matches join the pause pool.
        /// </summary>
        private IEnumerator configurePausePool()
        {

            var model = MatchModel.Find();
            while (!model.Initialized)
            {
                yield return null;
            }

            if (model.MatchType == hydra.enums.MatchType.Tutorial)
            {
                pausePool = PauseTimePool.Find();
                pausePool.AddSource( this );
            }
            
        }


        void OnDestroy()
        {
            // pausePool stays null outside scripted matches, so only a registered source is
            // removed.
            if( pausePool != null )
            {
                pausePool.RemoveSource( this );
            }
        }


        protected override void onCurrentSourceChanged( IMozSource currentSource )
        {
            base.onCurrentSourceChanged( currentSource );

            // A non-null source means a screen is showing and gets the longer pause; null means a
            // transition and gets the shorter one.
            if( currentSource != null )
            {
                pooledTime = activePauseTime;
            }
            else
            {
                pooledTime = transitionPauseTime;
            }
        
        }
        

        /// <summary>
        /// This pool source does not require the pool to be playing.
        /// </summary>
        public bool Indefinite
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Consumes delta from the pooled pause and returns the part left over; with 0.3 pooled and
        /// delta 0.5, pooledTime becomes 0 and 0.2 is returned.
        /// </summary>
        public float ProcessDelta(float delta)
        {
            float detla = pooledTime - delta;
            pooledTime = Mathf.Max( 0, pooledTime - delta );
            if( detla < 0f )
            {
                return -detla;
            }
            else
            {
                return 0f;
            }
        }
    }
}
