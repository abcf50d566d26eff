using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.input;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using cardinal.match.selection;
using cardinal.renderer.configData;
using hydra.match;

/// <summary>
/// Turns a drag into a selection: pressing an offered source and dragging past the threshold
/// selects it (step 1), and releasing selects what lies under the pointer as its target; a release
/// over nothing backs out of step 2.
/// </summary>
public class DragToSelect : IRenderRequester
{
	private readonly HydraSelectionControl selection;

	private readonly HydraMatchData match;

	private readonly InputManager input;

	private Press pending;

	private EntityComponent dragged;

	/// <summary>
	/// How far, in pixels, a press must move before it is a drag.
	/// </summary>
	public float DragThreshhold { get; set; }

	/// <summary>
	/// How far a press on a card in the hand must move before it is a drag, so a short swipe over
	/// the hand does not pick the card up.
	/// </summary>
	public float DragFromHandThreshold { get; set; }

	/// <summary>
	/// The widest angle from straight up at which a drag from the hand still picks up the card.
	/// </summary>
	public float HandDragMaxDegrees { get; set; }

	/// <summary>
	/// The press that is dragging a selection; null when none is.
	/// </summary>
	public Press DragPress { get; private set; }

	public Vector2? DragPosition
	{
		get { return DragPress != null ? DragPress.Current.Position : null; }
	}

	public DragToSelect(HydraSelectionControl selection, HydraMatchData match)
	{
		this.selection = selection;
		this.match = match;
		input = InputManager.Find();
	}

	public void Update(OfferLogic offer)
	{
		var targets = offer as SelectionWithTargets;
		if (targets == null || !targets.Running)
		{
			pending = null;
			DragPress = null;
			dragged = null;
			return;
		}

		if (DragPress != null)
		{
			if (DragPress.Up.HasValue || !input.Presses.Contains(DragPress))
			{
				release(targets);
			}
			return;
		}

		if (pending == null || pending.Up.HasValue || !input.Presses.Contains(pending))
		{
			pending = null;
			foreach (var press in input.Presses)
			{
				if (!press.Up.HasValue)
				{
					pending = press;
					break;
				}
			}
			if (pending == null)
			{
				return;
			}
		}

		EntityComponent source = selection.GetPressEntity(pending);
		if (targets.Step != SelectionWithTargets.Steps.One || source == null ||
			!targets.Message.TargetMap.ContainsKey(source.EntityID))
		{
			return;
		}
		if (isDrag(pending, source.IsHand()))
		{
			DragPress = pending;
			pending = null;
			dragged = source;
			selection.Select(source.EntityID);
		}
	}

	private bool isDrag(Press press, bool fromHand)
	{
		Vector2 moved = press.Current.Position - press.Down.Position;
		if (!fromHand)
		{
			return moved.magnitude > DragThreshhold;
		}
		return moved.magnitude > DragFromHandThreshold && Vector2.Angle(Vector2.up, moved) <= HandDragMaxDegrees;
	}

	private void release(SelectionWithTargets targets)
	{
		EntityComponent target = selection.GetPressEntity(DragPress);
		DragPress = null;
		dragged = null;
		if (targets.Step != SelectionWithTargets.Steps.Two)
		{
			return;
		}
		if (target != null)
		{
			selection.Select(target.EntityID);
		}
		else
		{
			selection.Cancel();
		}
	}

	/// <summary>
	/// The dragged card takes no hits, so the release finds the target beneath it.
	/// </summary>
	public void UpdateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		VisibilityConfiguration config;
		if (dragged != null && cards.TryGetValue(dragged, out config))
		{
			config.GetOne<ColliderData>().ColliderDisabled = true;
			cards[dragged] = config;
		}
	}

	public int Layer
	{
		get { return (int)MatchCardLayer.ClickAndDrag; }
	}
}
