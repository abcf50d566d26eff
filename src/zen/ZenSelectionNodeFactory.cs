/*
 * Extends the base selection node factory with this game's request types, and each handler casts
 * the incoming message to its own type. The dedication and tile handlers rebuild the message as a
 * generic SelectionWithTargetsRequired whose TargetMap keys each selectable entity to the
 * sub-choices it needs. Plain dedication requests are first converted to the expansion form, so
 * both kinds reach the same node. Trade and discard requests go straight to their own nodes, and
 * coordinate sub-choices are built through InfoMap. SessionWriter switches to an OfflineMatch
 * whenever Finder locates one.
 */
using System;
using System.Collections.Generic;
using cardinal.src.match.selection;
using solnerex.core;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using solnerex.core.session;
using solnerex.core.util;
using solnerex.core.localization;
using offlinePlay;
using UnityEngine;

namespace zen
{
	public class ZenSelectionNodeFactory : SelectionNodeFactory
	{
		public ZenSelectionNodeFactory() 
			: base()
		{
			SelectionMap.Add(typeof(DedicationTargetsRequired), createDedicationTargets);
			SelectionMap.Add(typeof(ExpansionDedicationTargetsRequired), createExpansionDedicationTargets);
			SelectionMap.Add(typeof(TilePlacementRequired), createTilePlacement);
			SelectionMap.Add(typeof(TileRotationRequired), createTileRotation);
			SelectionMap.Add(typeof(TradeTargetsRequired), createTradeTargets);
			SelectionMap.Add(typeof(DiscardTargetsRequired), createDiscardTargets);
			SelectionMap.Add(typeof(CustomChoiceRequired), message => new CustomChoiceNode((CustomChoiceRequired)message, this));
			InfoMap.Add(typeof(CoordinateTargetInfo), createCoordinateNode);
		}

		public override ISessionWriter SessionWriter
		{
			get
			{
				// Prefers an OfflineMatch when one can be found and falls back to the base writer
				// otherwise.
				return Finder.TryFind<OfflineMatch>() ?? base.SessionWriter;
			}
		}

		private SelectionWithTargetsNode createDedicationTargets(SelectionMessage message)
		{
			DedicationTargetsRequired typedMessage = (DedicationTargetsRequired)message;
			ExpansionDedicationTargetsRequired newMessage = new ExpansionDedicationTargetsRequired();
			newMessage.GameID = message.GameID;
			newMessage.Counter = message.Counter;
			newMessage.Requirements = new List<ExpansionDedicationRequirements>();
			// Requirements must be non-null, since foreach over null throws; an empty list yields
			// a node with no dedication targets.
			foreach ( DedicationRequirements req in typedMessage.Requirements)
			{
				newMessage.Requirements.Add(new ExpansionDedicationRequirements(req));
			}

			// Delegating keeps one code path for both message kinds; only GameID, Counter and
			// Requirements are carried across.
			return createExpansionDedicationTargets(newMessage);
		}

		private SelectionWithTargetsNode createExpansionDedicationTargets(SelectionMessage message)
		{
			ExpansionDedicationTargetsRequired typedMessage = (ExpansionDedicationTargetsRequired)message;
			// Top-level Forced is false here, unlike tile placement, while each per-dedication
			// color target below sets Forced to true.
			SelectionWithTargetsRequired selectionMessage = new SelectionWithTargetsRequired
			{
				Counter = typedMessage.Counter,
				GameID = typedMessage.GameID,
				IgnoreFirst = false,
				Forced = false,
				TargetType = "Hello!",
				Prompt = new LocalizableText("Make a Dedication?"),
				TargetPreferences = new Tuple<EntityID, TargetPreference>[0],
				TargetMap = new Dictionary<EntityID, TargetInformation[]>()
			};

			EntityListTargetInformation exampleTarget;
			foreach(ExpansionDedicationRequirements req in typedMessage.Requirements)
			{

				// A new object is made on every pass, so no two dedications share a target
				// instance. MinimumToSelect and NumberToSelect both come from
				// NumColorsToPick.Length.
				exampleTarget = new EntityListTargetInformation
				{
					Forced = true,
					HintTargetMap = new EntityListTargetInformation.TargetStrengthDictionary(),
					ValidTargets = req.ValidColors.ToArray(),
					MinimumToSelect = req.NumColorsToPick.Length,
					NumberToSelect = req.NumColorsToPick.Length,
					Selected = true,
					TargetPrompt = new LocalizableText("Dedicate which lanterns?"),
					Name = "DedicationColorChoice"
				};
				// Dictionary.Add throws ArgumentException if two requirements name the same
				// dedication entity.
				selectionMessage.TargetMap.Add(req.Dedication,new[]{exampleTarget});

			}

			return new DedicationTargetsNode(selectionMessage, this);
		}

		private SelectionWithTargetsNode createTilePlacement(SelectionMessage message)
		{
			TilePlacementRequired typedMessage = (TilePlacementRequired)message;
			// Forced is true here, unlike the dedication and rotation requests.
			SelectionWithTargetsRequired selectionMessage = new SelectionWithTargetsRequired
			{
				Counter = typedMessage.Counter,
				GameID = typedMessage.GameID,
				IgnoreFirst = false,
				Forced = true,
				TargetType = "Hello!",
				TargetPreferences = new Tuple<EntityID, TargetPreference>[0],
				TargetMap = new Dictionary<EntityID, TargetInformation[]>()
			};

			foreach(EntityID tile in typedMessage.Tiles)
			{
				// Every tile gets the same ValidCoordinates list, so any listed coordinate is
				// offered for any tile.
				var n0 = new CoordinateTargetInfo
				{
					ValidCoordinates = typedMessage.ValidCoordinates,
					Selected = true
				};

				var n1 = new CustomChoiceTargetInformation
				{
					Choices = new[]{ 
						new LocalizableText("orientations.north"),
						new LocalizableText("orientations.east"),
						new LocalizableText("orientations.south"),
						new LocalizableText("orientations.west"),
					}, Selected = true, Name = "OrientationChoice",
				};
				
				// Each tile carries both a coordinate choice and an orientation choice;
				// TilePlacementNode reads its responses by type, not by position.
				selectionMessage.TargetMap.Add (tile, new TargetInformation[]{ n0, n1 });
			}
			
			return new TilePlacementNode(selectionMessage, this, typedMessage);
		}

		private SelectionWithTargetsNode createTileRotation(SelectionMessage message)
		{
			TileRotationRequired typedMessage = (TileRotationRequired)message;
			SelectionWithTargetsRequired selectionMessage = new SelectionWithTargetsRequired
			{
				Counter = typedMessage.Counter,
				GameID = typedMessage.GameID,
				IgnoreFirst = false,
				Forced = false,
				TargetType = "Hello!",
				TargetPreferences = new Tuple<EntityID, TargetPreference>[0],
				TargetMap = new Dictionary<EntityID, TargetInformation[]>(),
				Prompt = new LocalizableText("Rotate a Tile?"),
			};
			
			// Rotation offers only the orientation choice, with no coordinate, and like dedication
			// it is not forced.
			foreach(EntityID tile in typedMessage.Tiles)
			{
				
				var n1 = new CustomChoiceTargetInformation
				{
					Choices = new[]{ 
						new LocalizableText("orientations.north"),
						new LocalizableText("orientations.east"),
						new LocalizableText("orientations.south"),
						new LocalizableText("orientations.west"),
					}, Selected = true, Name = "RotateTileOrientationChoice",
				};
				
				selectionMessage.TargetMap.Add (tile, new TargetInformation[]{ n1 });
			}
			
			return new TileRotationNode(selectionMessage, this, typedMessage);
		}
		
		private CoordinateNode createCoordinateNode(
			TargetInformation info,
			bool mayCancel,
			ISelectionRoot root, 
			ISelectionNode parent,
			IEnumerable<TargetInformation> subsequent)
		{
			// The as cast yields null rather than throwing when info is not a
			// CoordinateTargetInfo.
			return new CoordinateNode(
				this,
				info as CoordinateTargetInfo,
				mayCancel, 
				root,
				parent,
				subsequent);
		}

		private TradeTargetsNode createTradeTargets(SelectionMessage message)
		{
			// As in createCoordinateNode, a message of the wrong type reaches the node as null
			// instead of failing here.
			return new TradeTargetsNode(message as TradeTargetsRequired, this);
		}

		private DiscardTargetsNode createDiscardTargets(SelectionMessage message)
		{
			return new DiscardTargetsNode(message as DiscardTargetsRequired, this);
		}


	}
}
