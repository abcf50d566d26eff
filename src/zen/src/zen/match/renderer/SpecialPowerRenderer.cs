/*
 * Drives one animator per player color for a single configured special power type. Each
 * dirtyUpdate looks up the owning player's color, hides every animator at another index and
 * activates the one whose index equals the color's enum value. That animator's Active flag is true
 * when any child of the entity carries this power type.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.match;
using zen.src.zen.match;
using zen.attributes;
using zen.data;
using zen.enums;

namespace zen.src.zen.match.renderer
{
    public class SpecialPowerRenderer : VersionedSubscriber<EntityComponent>
    {
        [SerializeField] private SpecialPowerTypes specialPowerType = SpecialPowerTypes.FivePoints;
        [SerializeField] private Animator[] animators = null;

        protected override void dirtyUpdate()
        {
            var matchData = Finder.FindOrThrow<MatchData>();
            var color = (int)matchData.Entities.PlayersByAccountID[Model.OwningPlayerID].GetOne<PlayerData>().Color;

            for (int i = 0; i < animators.Length; i++)
            {
                var anim = animators[i];

                if(i == color)
                {
                    anim.gameObject.SetActive(true);
                    // Active is recomputed from every child on each update, so it turns off once
                    // no child holds the power.
                    anim.SetBool("Active", Model.Children.Any(
                        (a) => {
                            var powerType = a.GetAttribute<SpecialPowerTypes?>(LotusAttributes.SpecialPowerType).Value;
                            return powerType == specialPowerType && powerType != null;
                        }
                    ));

                    // During initial setup only Active is set, and the Fanfare trigger is not
                    // fired.
                    if(!matchData.InInitialSetup)
                    {
                        anim.SetTrigger("Fanfare");
                    }
                }
                else
                {
                    anim.gameObject.SetActive(false);
                }
            }           
        }
    }
}
