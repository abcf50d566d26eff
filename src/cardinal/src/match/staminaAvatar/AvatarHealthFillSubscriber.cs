/*
 * Feeds AvatarHealthFill a health value rounded down in steps of grainSize and capped by the
 * stamina count, so the arc moves in whole grains. Each model change looks up the stamina
 * component from the health model. Its version is added to the health version, so stamina changes
 * also trigger dirtyUpdate.
 */
using cardinal.src.match.history;
using solnerex.core.data.readonlyWrappers;
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    [RequireComponent(typeof(AvatarHealthFill))]
    public class AvatarHealthFillSubscriber : VersionedSubscriber<HydraHealth>
    {
        [SerializeField]
        private int grainSize = 5;

        private AvatarHealthFill fill;
        private StaminaData stamina;

        private void Awake()
        {
            fill = gameObject.GetComponentOrThrow<AvatarHealthFill>();
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            model.GetOne(out stamina);
        }

        protected override ulong version
        {
            get
            {
                return base.version + (stamina != null ? stamina.Version : 0);
            }
        }

        protected override void dirtyUpdate()
        {
            int health = model.Value ?? 0;

            // Keeps the largest multiple of grainSize strictly below health. With grainSize 5,
            // health 12 or 15 shows 10, health 16 shows 15 if stamina Current is at least 3, and
            // health 5 or less shows 0.
            if(health > 0 && grainSize > 1)
            {
                int numGrains = health / grainSize;
                if(health % grainSize == 0) numGrains--;
                numGrains = Mathf.Min(numGrains, stamina.Current);

                if(numGrains > 0)
                {
                    health = numGrains * grainSize;
                }
                else
                {
                    health = 0;
                }
            }

            fill.Health = health;
        }
    }
}
