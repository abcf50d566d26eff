using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace solnerex.core.ui.scrollRect
{
	//This component must go on the Nested ScrollView, which is the child of a scrollview.
	[RequireComponent(typeof(ScrollRect))]
	public class NestedScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		bool selfHorizontal;
		
		[SerializeField]
		bool doubleAxisScroll = false;
		
		ScrollRect parentScroll;
		ScrollRect selfScroll;
		
		bool selfEnabledWhenDragStarted = true;
		
		readonly HashSet<int> raisedPointerIDs = new HashSet<int>(IntComparer.Comparer);
		
		void Start()
		{
			// The search starts at the parent so this object's own ScrollRect is not found.
			parentScroll = transform.parent.GetComponentInParent<ScrollRect>();
			selfScroll = GetComponent<ScrollRect>();
			selfHorizontal = selfScroll.horizontal;
		}

		// What follows are the event handling functions
		void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
		{
			// With double-axis scroll every drag also goes to the parent, and self stays enabled.
			var drag = doubleAxisScroll;
			
			if(!doubleAxisScroll)
			{
				var data = eventData.position - eventData.pressPosition;
				// A tie between x and y counts as horizontal.
				var vertical = Mathf.Abs(data.y) > Mathf.Abs(data.x);
				
				// A drag goes to the parent only when it runs across this view's own axis.
				if(selfHorizontal)
				{
					drag = vertical;
				}
				else
				{
					drag = !vertical;
				}
			}
			
			if(drag)
			{
				// We are being dragged in the proper direction, switch over to parent scroll.
				raisedPointerIDs.Add(eventData.pointerId);
				
				parentScroll.OnBeginDrag(eventData);
				
				// Remembered so that OnEndDrag restores the earlier state instead of forcing it
				// on.
				selfEnabledWhenDragStarted = selfScroll.enabled;
				
				if(!doubleAxisScroll && selfScroll.enabled)
				{
					// Disabling self stops it from scrolling along while the parent handles the
					// drag.
					selfScroll.enabled = false;
				}
			}
		}
		
		void IDragHandler.OnDrag(PointerEventData eventData)
		{
			// Execute Drag() on the parent ScrollRect.
			if(raisedPointerIDs.Contains(eventData.pointerId))
			{
				parentScroll.OnDrag(eventData);
			}
		}
		
		void IEndDragHandler.OnEndDrag(PointerEventData eventData)
		{
			// If we are the ones being handled,
			// we are the ones that should handle the endDrag as well.
			if(raisedPointerIDs.Remove(eventData.pointerId))
			{
				parentScroll.OnEndDrag(eventData);
				
				if(!doubleAxisScroll)
				{
					selfScroll.enabled = selfEnabledWhenDragStarted;
				}
			}
		}
	}
}
