/*
 * Presents a card in two stages. PresentCommand runs StartPresentCommand alongside an optional
 * hide effect, then an UnpresentCommand that runs the wrapped command and moves the card from the
 * present area to the destination. StartPresentCommand moves the card from its parent to the
 * present area, starts a stinger and signals a ZoomTrigger. It then holds the card for a duration
 * that is non-zero only in funnel scenarios, lets a press cut that hold short when allowed, and
 * finally waits for the stinger. The present area's Card is the state the two stages share: the
 * start stage sets it and the unpresent stage reads it, then clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using cardinal.src.data;
using cardinal.src.match.commands.misc;
using cardinal.src.match.messages.effects;
using ids = solnerex.core.ids;

using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.input;
using solnerex.core.rendererManagement.configData;

using solnerex.core.eventTriggers.clientTriggers;

using solnerex.core.match;

using hydra.campaign;
using hydra.enums;

namespace hydra.match.commands
{
	/// <summary>Controls presentation and destruction of a card. Players resume control after this command executes but
	/// before the card actually goes to grave.</summary>
	public class PresentCommand : Command
	{
		readonly CardPresentArea presentArea;
		readonly Command command;
		readonly StartPresentCommand startPresent;
		/// <summary>
		/// Defaults to a Noop so the parallel step always has a second part; it is replaced only
		/// when the effect has a non-empty name.
		/// </summary>
		readonly Command summonFX = new Noop();
		/// <summary>
		/// Copied into the start command only when execute runs, so it must be set before
		/// execution.
		/// </summary>
		public StartPresentCommand.Stinger Stinger;
		readonly EntityID destination;


		public PresentCommand(EntityComponent entity, EntityID destination, CardPresentArea presentArea,
			Command command, PortalCardEffect vfx = null)
		{
			if (entity == null)
			{
				throw new System.InvalidOperationException("Nothing to present.");
			}

			this.presentArea = presentArea;
			this.command = command;
			// Built here so that CanSkip and ManualStartCurve can forward to it before execution;
			// its start and end points are looked up now, not at execute time.
			startPresent = new StartPresentCommand(entity, presentArea);
			this.destination = destination;
			if (vfx != null && !string.IsNullOrEmpty(vfx.VfxName))
			{
				summonFX = new HideCardCommand(entity, vfx.VfxName, presentArea.transform);
			}
		}

		public PresentCommand(EntityComponent entity, EntityID destination, CardPresentArea presentArea)
			: this(entity, destination, presentArea, null, null)
		{
		}

		/// <summary>Whether the presentation can be skipped by a press.</summary>
		public bool CanSkip { set { startPresent.CanSkip = value; } }

		/// <summary>If set the curve will be used instead of looking one up.</summary>
		public AnimationClip ManualStartCurve { set {startPresent.ManualCurve = value; }}

		protected override IEnumerator execute()
		{
			startPresent.ShowStinger = Stinger;
			ExecuteParallel totalStartPresent = new ExecuteParallel(startPresent, summonFX);
			UnpresentCommand unpresent = new UnpresentCommand(command, presentArea, destination);
			// Unpresent must come second because it throws unless the start stage has already put
			// the card into the present area.
			ExecuteSerial anim = new ExecuteSerial(totalStartPresent, unpresent);

			while (anim.MoveNext())
			{
				yield return anim.Current;
			}
		}
	}

	public class StartPresentCommand : Command
	{
		readonly MoveAnimations anims;
		readonly MatchCurves.EndPoint? startPoint;
		readonly MatchCurves.EndPoint? endPoint;
		readonly EntityComponent presentedCard;
		Command animCommand;
		HydraMatchData match;
		public enum Stinger { NONE, Trap, P1_Reaction, P2_Reaction }
		public Stinger ShowStinger;
		public CardPresentArea presentArea;
		public bool CanSkip = true;

		public StartPresentCommand(EntityComponent entity, CardPresentArea presentArea)
		{
			this.presentedCard = entity;
			this.presentArea = presentArea;
			anims = MoveAnimations.Find();
			// Taken from the card's parent at construction, so the animation starts from where the
			// card was when the command was built.
			startPoint = anims.GetEndPoint(presentedCard.Parent.EntityID);
			endPoint = anims.GetEndPoint(presentArea);
		}

		/// <summary>If set to a pre-generated curve we will not look up a curve.</summary>
		public AnimationClip ManualCurve
		{
			set
			{
				CardAnimations cardAnims = CardAnimations.Get();
				IDictionary<DataComposition, VisibilityConfiguration> originalPoses =
					SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
				// Poses are sampled when this setter runs, not when the command executes; a set
				// curve also stops execute from looking one up.
				animCommand = new PlayCardAnimation(cardAnims.GetMoveAnimation(MatchCardLayer.GameplayAnimation, originalPoses,
					presentedCard, value), "Card_swoosh_revealone");
			}
		}


		protected override IEnumerator execute()
		{
			if (animCommand == null)
			{
				animCommand = anims.GetAnim(presentedCard, startPoint.Value, endPoint.Value, MatchCardLayer.GameplayAnimation);
			}
			// Stays 0 outside funnel scenarios, so the hold loop below ends at once.
			float presentDuration = 0;

			match = DataProvider.Get<HydraMatchData>();
			CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
			bool isPlayer1 = presentedCard.GetOne<ControllingPlayerData>().ControllingPlayerID == match.Player1AccountID;
			HydraKeywordData keywordData = presentedCard.GetOne<HydraKeywordData>();
			// A prophecy card played from a reaction pile during reaction mode gets a stinger for
			// its controller and cannot be skipped.
			if (EntityUtil.IsReactionPile(presentedCard.Parent) && keywordData.Has(Keywords.Prophecy)
				&& HydraSelectionControl.Get().InReaction)
			{
				//Force the prophecy stinger to play during reaction mode since it isn't automatic
				ShowStinger = isPlayer1 ? Stinger.P1_Reaction : Stinger.P2_Reaction;
				CanSkip = false;
			}
			// Runs as its own coroutine alongside the move animation; it is only awaited at the
			// very end.
			Coroutine stingerCommand = executor.Execute(new PopStinger(ShowStinger));

			// Set before animating so that the later UnpresentCommand can find the card.
			presentArea.Card = presentedCard;

			if (presentedCard.TryGetOne(out CreatedCardSourceData createdCardSource) && createdCardSource.HasSource)
			{
				presentArea.TextFlavor = L.LT("playmat.createdby.description", createdCardSource.LocalizedSource);
			}
			while (animCommand.MoveNext())
			{
				yield return animCommand.Current;
			}
			// Timing starts after the move, so time spent signalling the trigger counts toward the
			// hold.
			float presentStartTime = Time.time;
			HydraClientEventResponder tutorial = Finder.FindOrThrow<HydraClientEventResponder>();
			ZoomTrigger trigger = new ZoomTrigger(presentedCard.EntityID);

			//Notify the event system that the card is present so it can detect if the card has been played
			IEnumerator routine = tutorial.SignalTrigger(trigger);
			while (routine.MoveNext())
			{
				yield return routine.Current;
			}

			// A denied trigger is only logged; the presentation still continues.
			if (trigger.Denied)
			{
				Debug.LogWarning("ZoomTrigger not approved.");
			}
			if (match.Options.Scenario != null && match.Options.Scenario.GetOne<CampaignFlagsData>().Has(CampaignFlags.IsFunnel))
			{
				presentDuration = AnimationUtil.GetPresentDuration(presentedCard, false);
			}
			bool skip = false;
			InputManager input = InputManager.Find();
			// The loop yields before it checks input, so with a 2 s hold and a press at 0.5 s, the
			// hold ends on that frame's check; with CanSkip false the full 2 s always runs.
			while (Time.time < presentStartTime + presentDuration && !skip)
			{
				yield return null;
				if (input.AnyPressStarted && CanSkip)
				{
					skip = true;
				}
			}

			// Yielding the Coroutine keeps this command running until the stinger has finished.
			yield return stingerCommand;
		}

	}
}
