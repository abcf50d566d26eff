/*
 * Chooses the strike and return-strike effect configs for one attack from its damage and
 * direction. For a unit defender, normal hits use a config chosen by direction and by which player
 * attacks. The forward and return strikes use opposite player names in their configs. Big hits of
 * 5 or more use "bigHit" and massive hits of 8 or more use "massiveHit", whatever the direction.
 * For a player defender, only the forward strike gets an avatar config.
 */
using UnityEngine;

namespace hydra.match.effects
{
	public class AttackStrike
	{
		public readonly MatchEffectConfig StrikeEffect;    
		public readonly MatchEffectConfig ReturnStrikeEffect;

		public AttackStrike(CombatEffectData data, bool attackingLeft)
		{
			switch (data.DefenderType)
			{
                case CombatEffectData.DefenderTypes.Unit:
                    {
                        // For example, 6 damage to the defender makes IsBigHit true and
                        // IsMassiveHit false, so "bigHit" is chosen. At 3 damage, player 1
                        // attacking to the right gets "attackP2right".
                        StrikeEffect = !data.IsBigHit ? 
                                (!attackingLeft ? 
                                    (!data.Player1Attacking ? MatchEffects.GetConfig("attackP1right") : MatchEffects.GetConfig("attackP2right")) :
                                    (!data.Player1Attacking ? MatchEffects.GetConfig("attackP1left") : MatchEffects.GetConfig("attackP2left")))
                                :
                                (!data.IsMassiveHit ? MatchEffects.GetConfig("bigHit") : MatchEffects.GetConfig("massiveHit"));
                        ReturnStrikeEffect = !data.IsBigReturnHit ? 
                                (!attackingLeft ?
                                    (!data.Player1Attacking ? MatchEffects.GetConfig("attackP2ReturnRight") : MatchEffects.GetConfig("attackP1ReturnRight")) :
                                    (!data.Player1Attacking ? MatchEffects.GetConfig("attackP2ReturnLeft") : MatchEffects.GetConfig("attackP1ReturnLeft")))
                                :
                                (!data.IsMassiveReturnHit ? MatchEffects.GetConfig("bigHit") : MatchEffects.GetConfig("massiveHit"));
                        break;
                    }
                case CombatEffectData.DefenderTypes.Player:
                    {
                        // An avatar strike is chosen only by which player attacks and by hit size,
                        // not by direction.
                        StrikeEffect = !data.IsBigHit ? 
                                (!data.Player1Attacking ? MatchEffects.GetConfig("attackSlashAvatarP1") : MatchEffects.GetConfig("attackSlashAvatarP2")) :
                                (!data.IsMassiveHit ? MatchEffects.GetConfig("bigHitAvatar") : MatchEffects.GetConfig("massiveHitAvatar"));
                        ReturnStrikeEffect = null;
                        break;
                    }
			}                 
		}
	}
}
