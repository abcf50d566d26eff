using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using solnerex.core;

namespace cardinal.src.ui
{
	//This class VERY specifically scrolls a ScrollRect to a position either horizontally or vertically. It assumes the contents are properly sized.
	[RequireComponent(typeof (ScrollRect))]
	public class ScrollTo : MonoBehaviour
	{
		private ScrollRect scrollRect;
		[SerializeField]
		private float scrollTime = 0.15f;

		private void Start()
		{
			scrollRect = GetComponent<ScrollRect>();
		}
		
		//Pass in 0.5 to scroll to the vertical middle of scrollable area.
		//Pass in 1.0 to scroll to the top of the scrollable area
		public void Event_ScrollTo(float position)
		{
			// A new request cancels any scroll still running, so the latest target wins.
			StopAllCoroutines();
			StartCoroutine(scrollTo(Mathf.Clamp01(position)));

		}

		float scrollPosition
		{
			// A rect that scrolls both ways is treated as horizontal; a vertical-only rect uses
			// the vertical position.
			get { return scrollRect.horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition; }
			set
			{
				value = Mathf.Clamp01(value);
				if (scrollRect.horizontal)
				{
					scrollRect.horizontalNormalizedPosition = value;
				}
				else
				{
					scrollRect.verticalNormalizedPosition = value;
				}
			}
		}

		IEnumerator scrollTo(float destination)
		{
			float startPosition = scrollPosition;
			float endTime = Time.time + scrollTime;
			// Progress runs from 0 to 1 over scrollTime; with 0.15 s, 0.075 s in gives the halfway
			// point between start and destination.
			while (Time.time < endTime)
			{
				scrollPosition = Mathf.Lerp(startPosition, destination, 1 - ((endTime - Time.time) / scrollTime));
				yield return null;
			}
			// The final assignment makes sure the destination is reached exactly even if the last
			// frame overshot the end time.
			scrollPosition = destination;
		}
	}
}
