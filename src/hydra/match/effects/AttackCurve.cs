/*
 * Picks the inbound and outbound attack clips from CardAnimations for one attack, based on
 * defender type, attack side and attacking player.
 */
using UnityEngine;
using hydra.match.effects;

namespace hydra.match.effects
{
    public class AttackCurve
    {
        public readonly AnimationClip CurveIn;
        public readonly AnimationClip CurveOut;

        public AttackCurve(CombatEffectData data, bool attackingLeft)
        {
            CardAnimations anims = CardAnimations.Get();
            // Unit defenders use the plain attack clips and player defenders the Avatar clips.
            // Within each, attackingLeft picks Left or Right and Player1Attacking picks P1 or P2.
            // Any other defender type leaves both curves null.
            switch (data.DefenderType)
            {
                case CombatEffectData.DefenderTypes.Unit:
                    CurveIn = attackingLeft ? (data.Player1Attacking ? anims.P1_AttackLeftIn : anims.P2_AttackLeftIn) : (data.Player1Attacking ? anims.P1_AttackRightIn : anims.P2_AttackRightIn);
                    CurveOut = attackingLeft ? (data.Player1Attacking ? anims.P1_AttackLeftOut : anims.P2_AttackLeftOut) : (data.Player1Attacking ? anims.P1_AttackRightOut : anims.P2_AttackRightOut);
                    break;
                case CombatEffectData.DefenderTypes.Player:
                    CurveIn = attackingLeft ? (data.Player1Attacking ? anims.P1_AttackLeftInAvatar : anims.P2_AttackLeftInAvatar) : (data.Player1Attacking ? anims.P1_AttackRightInAvatar : anims.P2_AttackRightInAvatar);
                    CurveOut = attackingLeft ? (data.Player1Attacking ? anims.P1_AttackLeftOutAvatar : anims.P2_AttackLeftOutAvatar) : (data.Player1Attacking ? anims.P1_AttackRightOutAvatar : anims.P2_AttackRightOutAvatar);
                    break;
            }
        }
    }
}
