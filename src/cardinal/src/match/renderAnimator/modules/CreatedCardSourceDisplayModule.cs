/*
 * Shows which card created the displayed card. After the parent AnimationSignal fires
 * DisplayCreatedSource, it finds which of three present areas holds this module's card and sets
 * that area's flavor text to a localized created-by line. The card comes from the first UpdateCard
 * call, so UpdateCard must have run before the signal.
 */
using cardinal.src.data;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.util;
using hydra.match;
using System.Collections;
using UnityEngine;

namespace cardinal.src.match.renderAnimator.modules
{
    public class CreatedCardSourceDisplayModule : RenderRootModule
    {
        private DataComposition cardData;

        protected override int ExecutionOrder { get { return 0;  } }

        private void Start()
        {
            StartCoroutine(waitForAnimEvent());
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        private IEnumerator waitForAnimEvent()
        {
            yield return GetComponentInParent<AnimationSignal>().WaitForSignal("DisplayCreatedSource");

            HydraMatchData matchData;
            if (!Finder.TryFind(out matchData))
            {
                Debug.LogWarning("Could not find HydraMatchData, hopefully because this is the test playmat. Skipping CreatedCardSource");
                yield break;
            }


            // If the card is in none of the three areas, or has no created-card source, the text
            // stays unchanged.
            CardPresentArea presentArea = null;
            if (matchData.PresentCenter.Card == cardData)
            {
                presentArea = matchData.PresentCenter;
            }
            else if(matchData.Player2PresentRight.Card == cardData)
            {
                presentArea = matchData.Player2PresentRight;
            }
            else if(matchData.Player2PresentLeft.Card == cardData)
            {
                presentArea = matchData.Player2PresentLeft;
            }

            CreatedCardSourceData sourceData;
            if(presentArea != null && cardData.TryGetOne(out sourceData) && sourceData.HasSource)
            {
                presentArea.TextFlavor = L.LT("playmat.createdby.description", sourceData.LocalizedSource);
            }
        }

        public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
        {
            // Only the first card is kept. Later calls with a different card are ignored.
            if(cardData == null)
            {
                cardData = card;
            }
        }
    }
}
