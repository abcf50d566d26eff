/*
 * Works out why a tutorial click failed and shows a localized message explaining it. execute reads
 * the match data and the selection control, and handles only SelectionWithTargets offers,
 * dispatching on the offer's Step. Step 0 explains why the clicked card could not be chosen. Later
 * steps explain why the clicked target was rejected for the creature picked in step 0. Each check
 * returns one of the localization keys below, or null when no reason applies, in which case
 * nothing is shown. The message appears through the scene's FailFeedbackUGUI.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using UnityEngine;
using hydra.attributes;
using System.Linq;
using cardinal.match.selection;
using hydra.tutorials;
using hydra.enums;
using hydra.match;
using solnerex.core;

namespace hydra.tutorials
{ 
public class ShowFailFeedback : Command
{
    /// <summary>
    /// Localization keys. InvalidTarget and CannotAttackOtherLane use keys whose wording differs
    /// from their field names.
    /// </summary>
    public const string NotEnoughPower = "hydra.tutorial.failfeedback.NotEnoughPower";
    public const string CannotPlay = "hydra.tutorial.failfeedback.CannotPlay";
    public const string CannotAttackNew = "hydra.tutorial.failfeedback.CannotAttackNew";
    public const string CannotAttackShackled = "hydra.tutorial.failfeedback.CannotAttackShackled";
    public const string NoStrength = "hydra.tutorial.failfeedback.NoStrength";
    public const string CantAttackAgain = "hydra.tutorial.failfeedback.CantAttackAgain";
    public const string CantAttackSpecial = "hydra.tutorial.failfeedback.CantAttackSpecial";
    public const string OneActivateTurn = "hydra.tutorial.failfeedback.OneActivateTurn";
    public const string CannotAttackCover = "hydra.tutorial.failfeedback.CannotAttackCover";
    public const string MustAttackProtector = "hydra.tutorial.failfeedback.MustAttackProtector";
    public const string CannotBeAttacked = "hydra.tutorial.failfeedback.CannotBeAttacked";
    public const string InvalidTarget = "hydra.tutorial.failfeedback.InvalidUnit";
    public const string CannotAttackOtherLane =  "hydra.tutorial.failfeedback.CantAttackOtherLane";
    public const string MustAttackLydia = "hydra.tutorial.failfeedback.MustAttackLydia";

    private readonly EntityComponent clickedEntity;
    private readonly OfferLogic offer;
    /// <summary>
    /// Set in execute and read by every helper, so the helpers work only after execute has fetched
    /// it.
    /// </summary>
    private HydraMatchData match;

    public ShowFailFeedback(EntityComponent clickedEntity, OfferLogic offer)
    {
        this.clickedEntity = clickedEntity;
        this.offer = offer;
    }

    protected override IEnumerator execute()
    {
        DataProvider.Get(out match);

        HydraSelectionControl selector;
        // TryFind can leave selector null; it is read only on the SelectionWithTargets path.
        Finder.TryFind(out selector);

        string failSWT;
        if (offer is SelectionWithTargets)
            failSWT = getFailSWT((SelectionWithTargets)offer, selector.DragMode);
        else
        {
            failSWT = null;
            Debug.LogWarning("No fail feedback implemented for " + offer.GetType());
        }
            
        // Null or empty means no applicable reason, so no message is shown.
        if (!string.IsNullOrEmpty(failSWT))
        {
            LocalizedString message = new LocalizedString(failSWT);
            FailFeedbackUGUI failFeedback = Finder.FindOrThrow<FailFeedbackUGUI>();
            failFeedback.Show(message);
        }

        yield break;
    }
    private string getFailSWT(SelectionWithTargets offer, ClickAndDragAnimator.DragMode dragMode)
    {
        string fail;
        // Step 0 is the first pick, the acting card; any other step means a first selection
        // exists.
        switch (offer.Step) {
        case 0:
            fail = getFailSWT1(offer);
            break;
        default:
            fail = getFailSWT2(offer, dragMode);
            break;
        }

        return fail;
    }
    private string getFailSWT1(SelectionWithTargets offer)
    {
        string fail = null;

        // A card in hand failed either on cost or for some other reason. Cost 5 against mana 3
        // gives NotEnoughPower; cost 2 against mana 3 gives CannotPlay. A null cost or mana counts
        // as 0.
        if (clickedEntity.Parent == this.match.Entities.Player1.Hand)
        {
            HydraMana mana = this.match.Entities.Player1.Player.GetOne<HydraMana>();
            HydraCost cost = clickedEntity.GetOne<HydraCost>();

            if ((cost.Value ?? 0) > (mana.Current ?? 0))
            {
                fail = NotEnoughPower;
            }
            else
            {
                fail = CannotPlay;
            }
        }
        else if (EntityUtil.IsLane(clickedEntity.Parent) && clickedEntity.GetOne<ControllingPlayerData>().ControllingPlayerID == this.match.Player1AccountID)
        {
            HydraStatusData statuses = clickedEntity.GetOne<HydraStatusData>();
            HydraKeywordData keywords = clickedEntity.GetOne<HydraKeywordData>();
            // Charge lets a summoning-sick creature attack, so such a creature skips this reason.
            if (statuses.Contains(Statuses.SummonSick) && !keywords.Has(Keywords.Charge))
            {
                fail = CannotAttackNew;
            }
            else if (statuses.Contains(Statuses.Shackle))
            {
                fail = CannotAttackShackled;
            }
            else if ((clickedEntity.GetOne<HydraStrength>().Value ?? 0) <= 0)
            {
                fail = NoStrength;
            }
            else
            {
                AttackData attack = clickedEntity.GetOne<AttackData>();
                // An AttackCount of 0 gives CantAttackAgain; any other count falls through to the
                // generic special reason.
                if (attack.AttackCount == 0)
                {
                    fail = CantAttackAgain;
                }
                else
                {
                    fail = CantAttackSpecial;
                }
            }
        }
        else if (EntityUtil.IsSupportArea(clickedEntity.Parent) && clickedEntity.GetOne<ControllingPlayerData>().ControlledByPlayer1
            && clickedEntity.GetOne<HydraEdictCharges>().Charges > 0 && clickedEntity.GetOne<AttackData>().AttackCount == 0)
        {
            // Reached for a support-area card of Player1 that still has charges but an AttackCount
            // of 0.
            fail = OneActivateTurn;
        }

        return fail;
    }

    private string getFailSWT2(SelectionWithTargets offer, ClickAndDragAnimator.DragMode dragMode)
    {
        string fail = null;

        // Step1Selection is the entity ID picked in step 0.
        EntityComponent creature = this.match.Entities.All[offer.Step1Selection];
        CardTypes? type = CardUtil.CardType(creature);
        // Target checks run only for an attacking creature in Player1's own lane when the message
        // does not set IgnoreFirst. Otherwise the else-if below may report InvalidTarget.
        if (type == CardTypes.Creature && type != null && EntityUtil.IsLane(creature.Parent) && creature.Parent.OwningPlayerID == this.match.Player1AccountID && !offer.Message.IgnoreFirst)
        {
            CardTypes? clickedType = CardUtil.CardType(clickedEntity);
            HydraSuppressEffectData effects = creature.GetOne<HydraSuppressEffectData>();
            bool suppressOpposingTarget = effects.Has(SuppressEffects.CanAttackFriendlyCreatures);
            // Checks apply when the target belongs to the opponent, or to any target if the
            // attacker can attack friendly creatures.
            bool alwaysDefends = clickedEntity.GetOne<ControllingPlayerData>().ControllingPlayerID != this.match.Player1AccountID || suppressOpposingTarget;
            if (alwaysDefends)
            {
                        
                // An attacker in Lane1 faces Player2.Lane1 and any other lane faces Player2.Lane2.
                // otherLane is the remaining enemy lane: Lane2 for a Lane1 attacker, Lane1 for a
                // Lane2 attacker.
                EntityComponent opposingLane = creature.Parent == this.match.Entities.Player1.Lane1 ? this.match.Entities.Player2.Lane1 : this.match.Entities.Player2.Lane2;
                EntityComponent otherLane = creature.Parent != this.match.Entities.Player1.Lane2 ? this.match.Entities.Player2.Lane2 : this.match.Entities.Player2.Lane1;

                // fail is still null here. Each later block runs only if the earlier ones found
                // nothing, so block order is reason priority.
                if (fail == null) {
                    // check whether the attacker can reach the lane of the clicked card
                    if (clickedType == CardTypes.Creature && clickedType != null && opposingLane.EntityID != clickedEntity.Parent.EntityID
                        && (!suppressOpposingTarget || clickedEntity.Parent.EntityID != creature.Parent.EntityID)
                        && !effects.Has(SuppressEffects.AttacksInAnyLane))
                    {
                        // A creature outside the opposing lane is rejected unless the attacker
                        // attacks in any lane. An attacker that can attack friendly creatures is
                        // also allowed a target in its own lane.
                        fail = CannotAttackOtherLane;
                    }
                }


                if (fail == null)
                {
                    HydraStatusData statuses = clickedEntity.TryGetOne<HydraStatusData>();
                    if (statuses != null && statuses.Contains(Statuses.Cover))
                    {
                        fail = CannotAttackCover;
                    }
                }

                if (fail == null)
                {
                    // Guard in the opposing lane wins over a non-silenced DefendsInAnyLane
                    // creature in the other lane.
                    if (opposingLane.Children.Any(x => x.GetOne<HydraKeywordData>().Contains(Keywords.Guard)))
                    {
                        fail = MustAttackProtector;
                    }
                    else if (otherLane.Children.Any(x => x.GetOne<HydraSuppressEffectData>().Has(SuppressEffects.DefendsInAnyLane) && !x.GetOne<HydraSuppressEffectData>().Has(SuppressEffects.Silence)))
                    {
                        fail = MustAttackLydia;
                    }

                }

                // not the target selected
                if (fail == null)
                {
                    // A fallback for any other creature that is not the attacker itself once no
                    // specific rule matched.
                    if (clickedType == CardTypes.Creature && clickedType != null && clickedEntity.EntityID != creature.EntityID)
                    {
                        fail = CannotBeAttacked;
                    }
                }
            }
        }
        else if (!(dragMode == ClickAndDragAnimator.DragMode.Card && EntityUtil.IsHand(creature.Parent) && !EntityUtil.IsPlayArea(clickedEntity) && !EntityUtil.IsSpellArea(clickedEntity))
                 && !(dragMode != default(ClickAndDragAnimator.DragMode) && EntityUtil.IsHand(clickedEntity.Parent) && (type != CardTypes.Enchantment || type == null)))
        {
            // Reached when the first selection is not an own-lane creature. InvalidTarget is
            // reported unless card-dragging from hand hits something outside the play and spell
            // areas. It is also skipped when a non-default drag clicks a hand card and the first
            // selection is not an enchantment.
            fail = InvalidTarget;
        }

        return fail;
    }

    /// <summary>
    /// True when clicked is an enchantment and clickedEntity's archetype ID matches a child of
    /// Player1's left support area. The right support area is searched only if the left has no
    /// match.
    /// </summary>
    private bool checkforSameTrapInPlay(EntityComponent clicked)
    {
        bool isDuplicateTrap = false;
        HydraCardTypeData cardTypeData = clicked.GetOne<HydraCardTypeData>();

        if (cardTypeData.CardType.Value == CardTypes.Enchantment)
        {
            EntityComponent player1LeftSupportArea = this.match.Entities.Player1.LeftSupportArea;
            EntityComponent player1RightSupportArea = this.match.Entities.Player1.RightSupportArea;

            EntityArchIDData entityArchID = clickedEntity.GetOne<EntityArchIDData>();
            for (int i = 0; i < player1LeftSupportArea.Children.Count; i++)
            {
                EntityArchIDData entityArchIDLS = player1LeftSupportArea.Children[i].GetOne<EntityArchIDData>();
                // Each comparison overwrites the flag, so the break is what keeps a found match.
                isDuplicateTrap = entityArchID.Attribute.Value == entityArchIDLS.Attribute.Value;

                if (isDuplicateTrap)
                {
                    break;
                }
            }

            if (!isDuplicateTrap)
            {
                for (int i = 0; i < player1RightSupportArea.Children.Count; i++)
                {
                    EntityArchIDData entityArchIDRS = player1RightSupportArea.Children[i].GetOne<EntityArchIDData>();
                    isDuplicateTrap = entityArchID.Attribute.Value == entityArchIDRS.Attribute.Value;

                    if (isDuplicateTrap)
                    {
                        break;
                    }
                }
            }

        }
        
        return isDuplicateTrap;
    }
}
}
