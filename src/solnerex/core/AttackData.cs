using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.attributes;

namespace solnerex.core
{
    /// <summary>
    /// A card's attacks: what the server says (attacks left, whether it can attack, whom it is
    /// attacking) and what the client played of it (that it attacked, the damage it took), which
    /// the lane effects consume.
    /// </summary>
    public class AttackData : DataComponent, IVersionedModel
    {
        private readonly IAttribute<int?> attackCount;
        private readonly IAttribute<bool?> canAttack;
        private readonly IAttribute<EntityID[]> isAttacking;

        public AttackData(ReadOnlyAttributes attributes)
        {
            attackCount = attributes.GetAttribute<int?>(HydraAttributes.HydraAttackCount);
            canAttack = attributes.GetAttribute<bool?>(HydraAttributes.HydraCanAttack);
            isAttacking = attributes.GetAttribute<EntityID[]>(HydraAttributes.HydraIsAttacking);
        }

        /// <summary>
        /// Attacks left this turn; a missing value reads as 0.
        /// </summary>
        public int AttackCount
        {
            get { return attackCount.Value ?? 0; }
        }

        public bool CanAttack
        {
            get { return canAttack.Value == true; }
        }

        /// <summary>
        /// The entity being attacked, or null while not attacking.
        /// </summary>
        public EntityID IsAttacking
        {
            get { return isAttacking.Value == null || isAttacking.Value.Length == 0 ? null : isAttacking.Value[0]; }
        }

        /// <summary>
        /// Set when the attack has been played; cleared by whoever shows its end.
        /// </summary>
        public bool DidAttack;

        /// <summary>
        /// The damage taken from the last attack played, or null; cleared once shown.
        /// </summary>
        public int? Hit;

        public ulong Version
        {
            get { return attackCount.Version + canAttack.Version + isAttacking.Version; }
        }
    }
}
