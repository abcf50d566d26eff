/*
 * Runs a list of inner commands while the moving entities and the secondary entities at their
 * source and destination are held by StationaryRequesters on the gameplay animation layer. Its
 * coroutine requests every requester, applies each entity's configuration at its source state
 * twice, jumps animators to set poses and re-parents the moving entities. Only then does it yield
 * the inner commands in order. Afterwards it reconfigures the moving entities at
 * PicturePerspective and disposes every requester. The constructor fixes the flavor context, and
 * that context decides which RenderAnimator each lookup finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.animation;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.platform;
using solnerex.core.prefabs.implementations.byflavor;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using zen.src.zen.match;
using zen.src.zen.match.disposableRequesters;

namespace zen.src.match.animations.commands {
	public class RunCommandsInCurveGroup : Command {
		/// <summary>
		/// Resolved as the object is constructed, before either constructor body runs.
		/// </summary>
		private MatchData matchData = Finder.FindOrThrow<MatchData>();
        private IEnumerable<Command> innerCommands;
		private IEnumerable<EntityComponent> sourceSecondaries;
		private IEnumerable<EntityComponent> entitiesMoving;
		private IEnumerable<EntityComponent> destinationSecondaries;
		private PrefabFlavorContext context;

		/// <summary>
		/// Passes empty source and destination lists, so only the moving entities are held, posed
		/// and re-parented.
		/// </summary>
		public RunCommandsInCurveGroup(IEnumerable<EntityComponent> entitiesMoving, 
			PrefabFlavorContext context,
			IEnumerable<Command> innerCommands) : this(Enumerable.Empty<EntityComponent>(), entitiesMoving, Enumerable.Empty<EntityComponent>(), context, innerCommands) 
		{
		} 

		public RunCommandsInCurveGroup(IEnumerable<EntityComponent> sourceSecondaries, IEnumerable<EntityComponent> entitiesMoving, 
			IEnumerable<EntityComponent> destinationSecondaries, 
			PrefabFlavorContext context,
            IEnumerable<Command> innerCommands)
        {
			this.sourceSecondaries = sourceSecondaries;
			this.entitiesMoving = entitiesMoving;
			this.destinationSecondaries = destinationSecondaries;

            this.innerCommands = innerCommands;

			// On iOS the Phone flavor is added before the context is stored, so every
			// RenderAnimator lookup in execute uses the flavored context.
			if (PlatformUtil.CurrentPlatform == Platforms.iOS) {
				context = context.WithFlavors("Phone");
			}

			this.context = context;
		}

		protected override IEnumerator execute() {
			// The requesters are built once, so every loop below works on the same objects.
			var sourceIDs = sourceSecondaries.Select(a => new StationaryRequester(a, MatchCardLayer.GameplayAnimation, false)).ToList();

			// Maps each moving entity to its pile name in ToCamelCase form, and later serves as
			// the set of moving entities; ToDictionary throws if entitiesMoving lists an entity
			// twice.
			Dictionary<EntityComponent, string> movingPiles = entitiesMoving.ToDictionary(a => a, a => ToCamelCase(matchData.GetPileNameFor(a)));
			var movingIDs = entitiesMoving.Select(a => new StationaryRequester(a, MatchCardLayer.GameplayAnimation, false)).ToList();
			var destinationIDs = destinationSecondaries.Select(a => new StationaryRequester(a, MatchCardLayer.GameplayAnimation, false)).ToList();

			var containerMap = new Dictionary<DataComposition, VisibilityConfiguration>();
			foreach(var a in sourceIDs.Concat(movingIDs).Concat(destinationIDs)) {
				containerMap[a.Entity] = a.Entity.GetConfiguration();
                a.Request();
			}
				
			// before command, render twice (current state & source state)
			foreach(var a in sourceIDs.Concat(movingIDs)) {
					// An entity listed in sourceSecondaries takes its configuration at
					// PicturePerspective; any other, which here means a moving entity, takes it at
					// EnterDiorama.
					a.Entity.ApplyConfiguration(a.Entity.GetConfigurationAtTime(sourceSecondaries.Contains(a.Entity) ? 
																				  EntityEvents.Info(EntityEvents.Types.PicturePerspective, this) :
																				  EntityEvents.Info(EntityEvents.Types.EnterDiorama, this)).Value);
			}

			foreach(var a in sourceIDs.Concat(movingIDs)) {
				a.Entity.ApplyConfiguration(a.Entity.GetConfigurationAtTime(sourceSecondaries.Contains(a.Entity) ? 
																			 EntityEvents.Info(EntityEvents.Types.PicturePerspective, this) :
																			 EntityEvents.Info(EntityEvents.Types.EnterDiorama, this)).Value);
			}
				
			var allSecondaries = sourceSecondaries.Concat(destinationSecondaries);
			// arc characters
			foreach(var a in allSecondaries.Concat(entitiesMoving).Where(a => a is CardForm || a is PetalGroup || a is PlayerDomain))
			{
				// Only CardForm, PetalGroup and PlayerDomain entities reach this line, so entities
				// of other types keep their current animation.
				a.FindOrThrow<RenderAnimator>(context).CompareAndJumpToEntityAnimation(EntityEvents.Types.ClearDiorama);
			}

			// arc stuff
			foreach(var a in sourceIDs.Concat(movingIDs).Concat(destinationIDs))
			{
				// For a moving entity, Single finds the entity itself, and its parent becomes the
				// container. Single throws if entitiesMoving holds the same entity twice.
				DataComposition trueCurrentContainer = movingPiles.ContainsKey(a.Entity) ? (DataComposition)entitiesMoving.Single(b => b == a.Entity).Parent : (DataComposition)a.Entity.Parent;
				// A moving entity is re-named under its current parent: it takes its camel-cased
				// pile name when it is also a source or destination secondary, and the temporary
				// pile's name otherwise.
				if (movingPiles.ContainsKey(a.Entity)) {
					if (sourceSecondaries.Contains(a.Entity)) {
						DataCompositionUtil.Transfer(a.Entity, solnerex.core.data.composition.ChildRelationship.New(trueCurrentContainer, movingPiles[a.Entity]));
					} else if (destinationSecondaries.Contains(a.Entity)) {
						DataCompositionUtil.Transfer(a.Entity, solnerex.core.data.composition.ChildRelationship.New(trueCurrentContainer, movingPiles[a.Entity]));
					} else {
						DataCompositionUtil.Transfer(a.Entity, solnerex.core.data.composition.ChildRelationship.New(trueCurrentContainer, TemporaryPile.Name.Value));
					}
				}
               
				// Every held entity is configured at full ClearDiorama progress, then its animator
				// jumps to PicturePerspective if it is a secondary, else to EnterDiorama.
				a.Entity.ApplyConfiguration(a.Entity.GetConfigurationAtTime(EntityEvents.ProgressPercent(EntityEvents.Types.ClearDiorama, this, 1)).Value);
				if (allSecondaries.Contains(a.Entity)) {
					a.Entity.FindOrThrow<RenderAnimator>(context).JumpToEntityAnimation(EntityEvents.Types.PicturePerspective);
				}
				else {
					a.Entity.FindOrThrow<RenderAnimator>(context).JumpToEntityAnimation(EntityEvents.Types.EnterDiorama);
				}
			}

			// during command
			foreach (Command command in innerCommands)
            {
				// Only AttributesResetCommand is delayed. It runs between the waits around it.
				if (shouldDelay(command)) {
					yield return new WaitForPointsInTime(EntityEvents.Types.PicturePerspective, this);
					yield return command;

					yield return new WaitForPointsInTime(EntityEvents.Types.ClearDiorama, this, 1.2f);
				}
				else {
					// Other commands are yielded at once, so they run in sequence with no waits.
					yield return command;
				}
			}

			// after command, render twice (new state & current state)
			foreach(var a in movingIDs)
			{
                // A moving entity whose Id is also among the destination secondaries is
                // transferred again, using the parent and name of the entitiesMoving entry with
                // that Id; Single throws if that Id appears more than once.
                if (destinationSecondaries.Select(e => e.Id).Contains(a.Entity.Id)) {
					DataCompositionUtil.Transfer(a.Entity, solnerex.core.data.composition.ChildRelationship.New(entitiesMoving.Single(b => b.Id == a.Entity.Id).Parent, entitiesMoving.Single(b => b.Id == a.Entity.Id).Name.Value));
				}

				a.Entity.ApplyConfiguration(a.Entity.GetConfigurationAtTime(EntityEvents.Info(EntityEvents.Types.PicturePerspective, this)).Value);
			}

			foreach(var a in movingIDs)
			{
				a.Entity.ApplyConfiguration(a.Entity.GetConfigurationAtTime(EntityEvents.Info(EntityEvents.Types.PicturePerspective, this)).Value);
			}

			foreach(var a in sourceIDs.Concat(movingIDs).Concat(destinationIDs)) {
				a.Dispose();
			}
		}

		private bool shouldDelay(Command command) {
			return command is AttributesResetCommand;
		}

		/// <summary>
		/// Null gives "UnknownPile". Otherwise the text is split on underscores and spaces with
		/// empty pieces dropped, each piece's first letter is upper-cased and the rest kept, and
		/// the pieces are joined, so "main_deck pile" becomes "MainDeckPile".
		/// </summary>
		private string ToCamelCase(string snakeCase) {
			if (snakeCase == null) {
				return "UnknownPile";
			}
			var words = snakeCase.Split(new[]{'_', ' '}, StringSplitOptions.RemoveEmptyEntries);

			for (int i=0; i < words.Length; i++) {
				words[i] = Char.ToUpperInvariant(words[i][0]) + words[i].Substring(1, words[i].Length - 1);
			}
			return string.Join("", words);
		}
	}
}
