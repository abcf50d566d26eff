/*
 * Holds hint indicator prefabs for each board area, assigned in the inspector, and picks which one
 * a card should show. GetSelectableHint chooses by the card's display mode, dialog flags, hover,
 * hint type and strength, and hands off to the nested Get methods. GetPreviousSelectionHint picks
 * the source indicator for an already selected card. Cards with Epic rarity use the legendary
 * sets, and Protector-template units use the guard set. A null result means no indicator.
 */
using UnityEngine;
using System;

using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match.data;
using solnerex.core.match.selection.messages;

using hydra.match;
using hydra.enums;
using cardinal.renderer.configData;

namespace cardinal.match.selection
{
public class HintRepository : MonoBehaviour
{
	
	[SerializeField] private AreaHints handArea = new AreaHints();
	
	[SerializeField] private InHandHints inHand = new InHandHints();
	
	[SerializeField] private InPlayHints inPlayAvatar = new InPlayHints();
	[SerializeField] private InPlayCardHints inPlaySupport = new InPlayCardHints();
	[SerializeField] private InPlayCardHints inPlayUnit = new InPlayCardHints();
	[SerializeField] private InPlayCardHints inPlayGuardUnit = new InPlayCardHints();
	[SerializeField] private InPlayCardHints inPlayLegendaryUnit = new InPlayCardHints();
	
	[SerializeField] private DialogHints mulligan = new DialogHints();
	[SerializeField] private DialogHints revealDialog = new DialogHints();
	
	
	/// <summary>
	/// Filled on first read of player1HandID through Finder; the null check repeats the lookup
	/// until it yields a value.
	/// </summary>
	private EntityID _p1Hand;
	private EntityID player1HandID { get {
		if(_p1Hand == null) {
			_p1Hand = Finder.FindOrThrow<HydraMatchData>().Entities.Player1.Hand.EntityID;
			}
		return _p1Hand;
	} }
	
	/// <summary>
	/// Adds the source indicator that GetPreviousSelectionHint returns for supports and units;
	/// avatars use plain InPlayHints and have none.
	/// </summary>
	[Serializable]
	public class InPlayCardHints : InPlayHints
	{
		public CardHintIndicator TargettingSource; 
		
	}
	
	[Serializable]
	public class InPlayHints
	{
		public CardHintIndicator Default;
		public CardHintIndicator DefaultOver;
		public CardHintIndicator Weak;
		public CardHintIndicator WeakOver;
		public CardHintIndicator Unselect;
		
		public CardHintIndicator TargetOfSelectionWithSource;
		
		/// <summary>
		/// Checks run in priority order: Unselect wins, then Weak strength picks WeakOver or Weak
		/// whatever the source flag, then a source selection shows DefaultOver when hovered or
		/// TargetOfSelectionWithSource otherwise. E.g. hint Select, strength Weak and hovered gives
		/// WeakOver.
		/// </summary>
		public CardHintIndicator Get(bool isOver, MatchHint hint, TargetStrength strength, bool selectionHasSource=false)
		{
			if(hint == MatchHint.Unselect)    { return Unselect;    }
			if(strength == TargetStrength.Weak) { return (isOver) ? WeakOver : Weak;  }
			
			if(selectionHasSource) { return (isOver) ? DefaultOver : TargetOfSelectionWithSource; };
			
			return (isOver) ? DefaultOver : Default;
			
		}
	}
	
	
	[Serializable]
	public class DialogHints
	{
		public CardHintIndicator Select;
		public CardHintIndicator SelectLegendary;
		
		public CardHintIndicator Unselect;
		public CardHintIndicator UnselectLegendary;
		
		/// <summary>
		/// Any hint other than Unselect, Droppable included, gives a select indicator.
		/// </summary>
		public CardHintIndicator Get(MatchHint hint, bool legendary = false)
		{
			CardHintIndicator res = null;
			if(hint == MatchHint.Unselect) { res = (legendary) ? UnselectLegendary : Unselect; }
			else 						   { res = (legendary) ? SelectLegendary : Select; }
			return res;
		}
	}

	[Serializable]
	public class AreaHints
	{
		public CardHintIndicator Default;
		public CardHintIndicator Over;		
		public CardHintIndicator Get(bool isOver)
		{
			return (isOver) ? Over : Default;
		}
	}

	[Serializable]
	public class InHandHints
	{
		public CardHintIndicator Default;
		public CardHintIndicator Enhanced;
		public CardHintIndicator Negative;
		public CardHintIndicator Droppable;
		public CardHintIndicator TargettingSource;
		public CardHintIndicator DefaultOver;
		
		/// <summary>
		/// Droppable wins; hover matters only when a source selection exists, giving DefaultOver;
		/// otherwise Bonus strength gives Enhanced and Negative gives Negative. E.g. hovered with
		/// no source and Bonus strength yields Enhanced.
		/// </summary>
		public CardHintIndicator Get(bool isOver, bool selectionWithSource, MatchHint hint, TargetStrength strength)
		{
			if(hint == MatchHint.Droppable) { return Droppable; }
			if(isOver == true && selectionWithSource == true) { return DefaultOver; }
			if(strength == TargetStrength.Bonus) { return Enhanced; }
			if(strength == TargetStrength.Negative) { return Negative; }
			return Default;
			
		}
	}

	
	public CardHintIndicator GetPreviousSelectionHint(EntityComponent entity, VisibilityConfiguration config)
	{
		// A hidden card gets no indicator.
		if(config.Show == false) { return null; }
		
		// Avatar and hand cards have no source indicator; any unlisted mode falls back to the
		// in-hand source.
		ModeData.DisplayMode mode = config.GetOne<ModeData>().Mode;
		switch(mode)
		{
			case ModeData.DisplayMode.Avatar1:
			case ModeData.DisplayMode.Avatar2:
			case ModeData.DisplayMode.Hand:
				return null;
			case ModeData.DisplayMode.Support:
				return inPlaySupport.TargettingSource;
			case ModeData.DisplayMode.InPlay:
				bool isLegendary = entity.GetOne<HydraRarityData>().Rarity.HasValue && entity.GetOne<HydraRarityData>().Rarity.Value == Rarities.Epic;
				bool isProtector = entity.GetOne<HydraRenderModeData>().CurrentTemplate() == HydraRenderModeData.Templates.Protector;
				
				// Here the Protector check comes before rarity, so a legendary protector uses the
				// guard set.
				InPlayCardHints hints;
				if(isProtector) { hints = inPlayGuardUnit; }		
				else		    { hints = (!isLegendary)  ? inPlayUnit : inPlayLegendaryUnit;}
				return hints.TargettingSource;
			default:
				return inHand.TargettingSource;
		}
	}
	
	public CardHintIndicator GetSelectableHint(DataComposition data, VisibilityConfiguration config, EntityComponent overCard, MatchHint hint, TargetStrength strength, bool selectionHasSource)
	{
		// Reading player1HandID here also triggers its one-time lookup.
		if(hint == MatchHint.NONE || player1HandID == null) { return null; }
		
		EntityComponent entity  = data.GetOne<EntityComponent>();
		var over = overCard == entity;
		
		ModeData mode = config.GetOne<ModeData>();
		// Mulligan and reveal dialogs take precedence over the display mode and pick only by hint
		// and rarity.
		if(mode.IsMulligan) { return mulligan.Get(hint, isLegendary(data));                                                                                   }
		if(mode.IsReveal)   { return revealDialog.Get(hint, isLegendary(data));                                                                               }
		
		switch(mode.Mode)
		{		
			case ModeData.DisplayMode.Hand: return handArea.Get(over);
			case ModeData.DisplayMode.Avatar1:
			case ModeData.DisplayMode.Avatar2: return inPlayAvatar.Get(over, hint, strength); //pretend avatar is a unit. Hack because of U.P.
			case ModeData.DisplayMode.Support: return inPlaySupport.Get(over, hint, strength);	
			case ModeData.DisplayMode.InPlay:
			
				
				bool legendary = isLegendary(data);
				bool isProtector = entity.GetOne<HydraRenderModeData>().CurrentTemplate() == HydraRenderModeData.Templates.Protector;

				// Rarity is checked before template here, so a legendary protector uses the
				// legendary set.
				InPlayCardHints hints;
				if(legendary)  { hints = inPlayLegendaryUnit; } 	  
				else		     { hints = (!isProtector) ? inPlayUnit : inPlayGuardUnit;  }
				
				return hints.Get(over, hint, strength, selectionHasSource);
								
			case ModeData.DisplayMode.Ring: return null;
			
		}
		
		// Remaining modes use the in-hand set only for introduced entities, and hover is ignored
		// for cards whose parent is the reaction pile.
		if(entity.Introduced == false) { return null; }
		return inHand.Get(over && entity.Parent.IsReactionPile() == false, selectionHasSource, hint, strength);
	}
	
	private bool isLegendary(DataComposition data)
	{
		return data.GetOne<HydraRarityData>().Rarity.HasValue && data.GetOne<HydraRarityData>().Rarity.Value == Rarities.Epic;
	}
}
}
