/*
 * Keeps one lane effect animator per card in either player's two lanes and drives it from each
 * card's attack data. The base class calls updateAreaCards to gather those cards, then
 * updateAnimations to create animators and push attack changes into them, and then drops animators
 * for cards that have left.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;

public class LaneEffects : MatchAreaEffects<LaneEffectAnimator> {
    private ulong cachedAreaCards = 0ul;

    protected override void updateAreaCards() {
        // Summing the four lanes' child collection versions gives one number to compare with
        // cachedAreaCards; when they differ, areaCards is rebuilt as the union of all four lanes'
        // children.
        ulong current = match.Entities.Player1.Lane1.Children.Version
                      + match.Entities.Player1.Lane2.Children.Version
                      + match.Entities.Player2.Lane1.Children.Version
                      + match.Entities.Player2.Lane2.Children.Version;
        if (cachedAreaCards != current) {
            areaCards.Clear();
            areaCards.NonAllocatingUnionWith(match.Entities.Player1.Lane1.Children);
            areaCards.NonAllocatingUnionWith(match.Entities.Player1.Lane2.Children);
            areaCards.NonAllocatingUnionWith(match.Entities.Player2.Lane1.Children);
            areaCards.NonAllocatingUnionWith(match.Entities.Player2.Lane2.Children);
        }
    }

    protected override void updateAnimations() {
        foreach (EntityComponent card in areaCards) {
            LaneEffectAnimator effect;
            if (!effects.TryGetValue(card, out effect)) {
                effect = GameObjectUtil.Instantiate(effectPrefab, transform);
                effects.Add(card, effect);
            }
            AttackData attackData = card.GetOne<AttackData>();
            bool isFriendly =
                card.GetOne<ControllingPlayerData>().ControllingPlayerID == match.Player1AccountID;
            // A start or stop is triggered only when the card's attacking state (a non-null
            // defender ID) differs from the animator's, so later frames do not restart it.
            if ((attackData.IsAttacking != null) != effect.IsAttacking) {
                if (attackData.IsAttacking != null) {
                    bool attackOnLeft = getLeftRight(card, attackData.IsAttacking, effect);
                    effect.StartAttacking(isFriendly, attackOnLeft);
                } else {
                    effect.StopAttacking(attackData.DidAttack);
                    // Clearing DidAttack after passing it on means the stop reports a completed
                    // attack only once.
                    attackData.DidAttack = false;
                }
            }
            if (effect.CanAttack != attackData.CanAttack) {
                effect.CanAttack = attackData.CanAttack;
            }

            if (attackData.Hit != null) {
                effect.Hit(isFriendly, (int)attackData.Hit);
                // Hit is consumed by setting it to null, so each hit plays once; on frames with no
                // pending hit, EndHit is called instead.
                attackData.Hit = null;
            } else {
                effect.EndHit();
            }
        }
    }

    /// <summary>
    /// Returns true when the attacker sits to the right of the defender in the gameplay animation
    /// sample, e.g. attacker x 3 and defender x 1. A missing defender or sample logs an error and
    /// falls back to true.
    /// </summary>
    private bool getLeftRight(EntityComponent attacker, EntityID defenderID, LaneEffectAnimator effect) {
        bool result = true;
        EntityComponent defender = null;
        if (!match.Entities.All.TryGetValue(defenderID, out defender)) {
            UnityEngine.Debug.LogError($"Couldn't find attack defender:{defenderID}");
        } else {
            IDictionary<DataComposition, VisibilityConfiguration> sample = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
            if (sample.TryGetValue((DataComposition)attacker, out VisibilityConfiguration attackerSample) &&
                sample.TryGetValue((DataComposition)defender, out VisibilityConfiguration defenderSample)) {
                    result = attackerSample.Transform.position.x > defenderSample.Transform.position.x;
            } else {
                UnityEngine.Debug.LogError($"Could not find attacker or defender in sample, womp womp.");
            }
        }
        return result;
    }

    /// <summary>
    /// Reading this property runs the same gather and animate steps as a frame update, so it can
    /// create animators and consume pending hits before it checks whether any animator is
    /// mid-transition.
    /// </summary>
    public override bool InTransition {
        get {
            bool result = false;
            updateAreaCards();
            updateAnimations();
            foreach (LaneEffectAnimator effect in effects.Values) {
                if (effect.InTransition) {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
