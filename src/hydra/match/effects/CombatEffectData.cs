/*
 * Holds what one attack's presentation needs: both entities, which player attacks, the defender
 * type and offset, the strike delays and both damage sequences. It also holds a list of
 * attribute-mod commands and derived big and massive hit flags. It is built with CardAnimations
 * for the offsets, and Initialize must run with the attacker and defender IDs before use. The
 * damage setters mark each sequence's defending role. Reading AttackSound sets StrikeEffectDelay,
 * so it must be read before the strike delay is used.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.match;
using hydra.enums;

namespace hydra.match.effects
{
    public class CombatEffectData
    {
        public enum DefenderTypes
        {
            /// <summary>
            /// Unit is 0, which is also the default, so DefenderType reads as Unit until Initialize
            /// assigns it.
            /// </summary>
            Unit = 0,
            Player = 2,
        }
        
        private readonly CardAnimations anims;

        private DamageSequence _damageToDefender;
        private DamageSequence _damageToAttacker;

        /// <summary>
        /// SerialAttackCommand runs these commands one after another, after the damage has started.
        /// </summary>
        public readonly List<Command> AttackAttributeMods = new List<Command>();

        public CombatEffectData(CardAnimations anims)
        {
            this.anims = anims;
        }

        public void Initialize(EntityID attacker, EntityID defender)
        {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();

            // Both IDs must be present in the match's entity table.
            AttackerEntity = match.Entities.All[attacker];
            Player1Attacking = AttackerEntity.GetOne<ControllingPlayerData>().ControllingPlayerID == match.Player1AccountID;
            // When player 1 attacks, the AttackDown offset is used; otherwise the AttackUp offset
            // is used.
            DefenderOffset = Player1Attacking ? anims.AttackDown_Offset : anims.AttackUp_Offset;

            DefenderEntity = match.Entities.All[defender];
            HydraCardTypeData defenderCardType;
            // A creature card counts as a Unit and a player as a Player. Any other target logs an
            // error and leaves DefenderType unchanged.
            if (DefenderEntity.TryGetOne(out defenderCardType) && defenderCardType.CardType == CardTypes.Creature)
            {
                DefenderType = DefenderTypes.Unit;
            }
            else if (DefenderEntity.IsPlayer())
            {
                DefenderType = DefenderTypes.Player;
            }
            else
            {
                UnityEngine.Debug.LogError("Unexpected attack target:" + DefenderEntity.GetOne<NameData>().Name);
            }

            // The return delay is fixed here, while StrikeEffectDelay is only set when AttackSound
            // is read.
            ReturnStrikeEffectDelay = AttackDelays.GetDelay(AttackDelays.DelayType.ReturnStrikeEffect);
        }

        public bool Player1Attacking { get; private set; }
        public DefenderTypes DefenderType { get; private set; }
        public EntityComponent AttackerEntity { get; private set; }
        public EntityComponent DefenderEntity { get; private set; }
        public Vector3 DefenderOffset { get; private set; }
        public float ReturnStrikeEffectDelay { get; private set; }
        public float StrikeEffectDelay { get; private set; }

        public string AttackSound
        {
            get
            {
                // If the defender type matches no case, the result is an empty string and
                // StrikeEffectDelay is left as it was.
                string attackedSound = string.Empty;
                switch (DefenderType)
                {  
                    case CombatEffectData.DefenderTypes.Unit :
                    {
                        // This getter writes StrikeEffectDelay as a side effect.
                        StrikeEffectDelay = AttackDelays.GetDelay(AttackDelays.DelayType.StrikeUnitEffect);    
                        attackedSound = "Card_hit_impact";
                        break;
                    }  
                    case CombatEffectData.DefenderTypes.Player :
                    {
                        StrikeEffectDelay = AttackDelays.GetDelay(AttackDelays.DelayType.StrikePlayerEffect);
                        // The epic avatar sound plays at 8 or more damage to the defender.
                        attackedSound = IsMassiveHit ? "Avatar/Hit_epic" : "Avatar/Hit_Normal";
                        break;
                    }
                }
                return attackedSound;
            }
        }

        public DamageSequence DamageToDefender
        {
            get { return _damageToDefender; }
            // The value must not be null, because the setter writes its EntityIsDefending flag.
            set
            {
                _damageToDefender = value;
                _damageToDefender.EntityIsDefending = true;
            }
        }

        public DamageSequence DamageToAttacker
        {
            get { return _damageToAttacker; }
            set
            {
                _damageToAttacker = value;
                _damageToAttacker.EntityIsDefending = false;
            }
        }

        public bool IsBigHit
        {
            // Damage of 5 or more counts as big and 8 or more as massive. Damage 8 sets both
            // flags, 5 sets only big, and 4 sets neither.
            get { return DamageToDefender != null && DamageToDefender.DamageAmount >= 5; }
        }

        public bool IsMassiveHit
        {
            get { return DamageToDefender != null && DamageToDefender.DamageAmount >= 8; }
        }

        public bool IsBigReturnHit
        {
            // Uses the same 5 and 8 thresholds, applied to damage dealt back to the attacker.
            get { return DamageToAttacker != null && DamageToAttacker.DamageAmount >= 5; }
        }

        public bool IsMassiveReturnHit
        {
            get { return DamageToAttacker != null && DamageToAttacker.DamageAmount >= 8; }
        }
    }
}
