/*
 * Shows current plus pending stamina as gems in a RadialPips row, capped at MAX_GEMS, adding or
 * bursting pips one at a time when the total changes. Gems past Current are set glowing so that
 * pending stamina stands apart from held stamina.
 */
using cardinal.src.match.combat;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    [RequireComponent(typeof(RadialPips))]
    public class StaminaGemsSubscriber : VersionedSubscriber<StaminaData>
    {
        [SerializeField]
        private StaminaGem pipPrefab;

        [SerializeField]
        private int preloadAmount = 5;

        private const int MAX_GEMS = 5;

        private RadialPips gems;
        private int cachedGems;

        private void Awake()
        {
            gems = gameObject.GetComponentOrThrow<RadialPips>();
            gems.Initialize(pipPrefab, preloadAmount, preloadAmount);
        }

        protected override void modelChanged()
        {
            gems.Initialize(pipPrefab, model.Max, model.Current);
        }

        protected override void dirtyUpdate()
        {
            var newGems = model.Current + model.Pending;
            // A total over MAX_GEMS is logged as an error and then clamped; for example, Current 4
            // with Pending 3 logs the error and shows 5 gems.
            if(newGems > MAX_GEMS)
            {
                Debug.LogError("Total gems (pending and current) exceeds expected count of 5! Server messaging is likely incorrect.");
            }
            newGems = Mathf.Min(newGems, MAX_GEMS);

            if(cachedGems != newGems)
            {
                cachedGems = newGems;
                while(gems.Current < newGems && newGems > 0)
                {
                    gems.AddPip();
                }

                while(gems.Current > newGems && gems.Current > 0)
                {
                    gems.BurstPip();
                }
            }

            // Runs on every dirty update, even when the count is unchanged; for example, Current 2
            // with Pending 2 gives four gems, with indices 2 and 3 glowing. The cast requires the
            // row's pips to be StaminaGem.
            for(int i = 0; i < newGems; i++)
            {
                ((StaminaGem)gems[i]).Glowing = i >= model.Current;
            }
        }
    }
}
