using System;
using UnityEngine;
using solnerex.core.ids;
using solnerex.core.input;
using solnerex.core.match;
using cardinal.match.selection;
using hydra.match;

/// <summary>
/// Shows a drag while a selection with targets waits for its target: a card picked from the hand
/// follows the pointer (drag to play), any other source draws the target arrow to the pointer.
/// </summary>
public class ClickAndDragAnimator
{
	public enum DragMode
	{
		NONE,
		Card,
		Arrow,
	}

	private readonly TrueTimelineMatchData selectionModel;

	private readonly HydraMatchData match;

	private readonly HydraDragToPlay dragToPlay;

	private readonly DragTargetArrow arrow;

	private readonly Func<Vector2?> dragPosition;

	private readonly InputManager input;

	public DragMode Mode { get; private set; }

	/// <summary>
	/// The card being dragged, in the animated match; null when nothing is.
	/// </summary>
	public EntityComponent Dragged { get; private set; }

	public ClickAndDragAnimator(TrueTimelineMatchData selectionModel, HydraMatchData match, HydraDragToPlay dragToPlay,
		DragTargetArrow arrow, Func<Vector2?> dragPosition, InputManager input)
	{
		this.selectionModel = selectionModel;
		this.match = match;
		this.dragToPlay = dragToPlay;
		this.arrow = arrow;
		this.dragPosition = dragPosition;
		this.input = input;
	}

	/// <summary>
	/// A drag runs while the offer is in step 2 with a source chosen and the pointer is dragging.
	/// </summary>
	public void Update(OfferLogic offer)
	{
		var selection = offer as SelectionWithTargets;
		Vector2? position = dragPosition();
		if (selection == null || !selection.Running || selection.Step != SelectionWithTargets.Steps.Two ||
			selection.Step1Selection == null || position == null || !match.Entities.All.ContainsKey(selection.Step1Selection))
		{
			stop();
			return;
		}

		EntityComponent source = match.Entities[selection.Step1Selection];
		if (Dragged != source)
		{
			stop();
			Dragged = source;
			if (IsDragToPlayValid(selection, source.EntityID))
			{
				Mode = DragMode.Card;
				InputSample? cursor = input.Cursor;
				dragToPlay.StartDrag(new MatchDragSource(source, Vector3.zero, cursor.HasValue ? cursor.Value.Position : position.Value));
			}
			else
			{
				Mode = DragMode.Arrow;
			}
		}
		if (Mode == DragMode.Arrow)
		{
			arrow.Show(source, position.Value);
		}
	}

	/// <summary>
	/// The entity can be offered in step 1 and lies outside the hand, so it aims with the arrow.
	/// </summary>
	public bool IsDragArrowValid(SelectionWithTargets selection, EntityID entity)
	{
		return isSelectable(selection, entity) && !selectionModel.Entities[entity].IsHand();
	}

	/// <summary>
	/// The entity can be offered in step 1 and is a card in the player's hand, so it is played by
	/// dragging it out.
	/// </summary>
	public bool IsDragToPlayValid(SelectionWithTargets selection, EntityID entity)
	{
		return isSelectable(selection, entity) && selectionModel.Entities[entity].Parent == selectionModel.Entities.Player1.Hand;
	}

	private bool isSelectable(SelectionWithTargets selection, EntityID entity)
	{
		return selection != null && entity != null && selection.Message.TargetMap.ContainsKey(entity) &&
			selectionModel.Entities.All.ContainsKey(entity);
	}

	private void stop()
	{
		if (Mode == DragMode.Card)
		{
			dragToPlay.EndDrag();
		}
		else if (Mode == DragMode.Arrow)
		{
			arrow.Hide();
		}
		Mode = DragMode.NONE;
		Dragged = null;
	}
}
