/*
 * Shows hanger lists for a DataComposition. Activate fills every list. SetRootScreenPosition shows
 * only the lists chosen for a root screen position. GetScreenAreaOccupiedAtRootPosition joins the
 * screen rects of those same lists, so the reported area matches what is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.ui.moz;
using cardinal.src.ui.moz;

namespace cardinal.src.ui.moz
{
	public class CardinalMozHangers : MonoBehaviour, IMozContent, IMozScreenSpaceOccupier, IMozScreenSpacePositionable {
		public bool HangersOnly = false;

		[SerializeField]
		protected Canvas contentCanvas = null;

		[SerializeField]
		protected RectTransform screenBoundsRect = null;

		[SerializeField]
		protected MozHangerList hangerListLeft = null;
		[SerializeField]
		protected MozHangerList hangerListRight = null;

		[SerializeField]
		protected List<MozHangerList> otherHangerLists = new List<MozHangerList>();

		[SerializeField]
		protected List< GameObject > objectsDisabledForHangersOnly = new List<GameObject>();

		public HangerDirectionPreference HangersDirection;
		
		private bool mozActive = false;

		private HangerListData hangerListData = new HangerListData();
		
		public void Activate(solnerex.core.data.composition.DataComposition targetData)
		{
			mozActive = true;

			for (int i = 0; i < this.objectsDisabledForHangersOnly.Count; ++i)
			{
				// HangersOnly is read only here, so it must be set before Activate to take effect.
				// When it is true, every listed object is hidden; otherwise all of them are shown.
				bool shouldBeActive = !this.HangersOnly;

				GameObject tmpObject = this.objectsDisabledForHangersOnly[i];
				if (tmpObject.activeSelf != shouldBeActive)
				{
					tmpObject.SetActive(shouldBeActive);
				}
			}

			// A null target keeps the previous data and list contents but still marks the content
			// active.
			if (targetData != null)
			{
				this.hangerListData.Data = targetData;
				
				foreach (var list in this.getAllHangerLists())
				{
					// Each list, shown or hidden, has its height zeroed before SetData; its width
					// is kept.
					list.rectTransform.sizeDelta = new UnityEngine.Vector2(
						list.rectTransform.sizeDelta.x, 
						0.0f
					);

					list.SetData(this.hangerListData.Hangers);
				}
			}
		}

		public void Deactivate()
		{
			mozActive = false;

			// Clears every list, not only the active ones. The stored target data is kept, so
			// TargetData still returns it after deactivation.
			foreach (var list in this.getAllHangerLists())
			{
				list.SetData(null);
			}
		}
		
		public solnerex.core.data.composition.DataComposition TargetData { get { return this.hangerListData.Data; } }
		
		public bool Active { get { return this.mozActive; } }

		public void SetRootScreenPosition(Vector2 newRootScreenPosition)
		{
			var activeLists = this.getActiveHangerListsForRootScreenPosition(newRootScreenPosition);

			foreach (var list in this.getAllHangerLists())
			{
				var shouldBeActive = activeLists.Contains(list);
				if (shouldBeActive != list.gameObject.activeSelf)
				{
					list.gameObject.SetActive(shouldBeActive);
				}

				// Hidden lists are also collapsed to zero height.
				if (!shouldBeActive)
				{
					list.rectTransform.sizeDelta = new UnityEngine.Vector2(
						list.rectTransform.sizeDelta.x, 
						0.0f
					);
				}
			}
		}
		
		public ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
		{
			var rects = new List< ScreenRect >();

            var activeLists = this.getActiveHangerListsForRootScreenPosition(rootScreenPosition);

			foreach (var list in activeLists)
			{
			if (list.monoBounds != null)
			{
				var bounds = list.monoBounds.Bounds;

				var localGlobalTransform = new GlobalTransform(list.transform);
				// The list's transform is made relative to this object's position and has its
				// local rotation removed before its bounds are projected onto the content canvas.
				localGlobalTransform.position = localGlobalTransform.position - this.transform.position;
				localGlobalTransform.rotation = localGlobalTransform.rotation * UnityEngine.Quaternion.Inverse(list.transform.localRotation);

				var screenRect = MozUtil.GetScreenRectForCanvasBoundsAtRootScreenPosition(
					rootScreenPosition, 
					bounds, 
					localGlobalTransform, 
					this.contentCanvas, 
					1.0f
				);

				rects.Add(screenRect);
			}
			}

			// Lists without monoBounds add no rect. With no rects, the result is a zero-size rect
			// at the root position; otherwise the first rect grows to encapsulate the rest.
			if (rects.Count == 0)
			{
				return new ScreenRect(rootScreenPosition.x, rootScreenPosition.y, 0, 0);
			}

			var result = rects[0];
			for (var i = 1; i < rects.Count; ++i)
				result.Encapsulate(rects[i]);

			return result;
		}

		protected virtual IList<MozHangerList> getAllHangerLists()
		{
			var hangerLists = new List<MozHangerList>();

			if (this.hangerListLeft != null)
			{
				hangerLists.Add(this.hangerListLeft);
			}

			if (this.hangerListRight != null)
			{
				hangerLists.Add(this.hangerListRight);
			}

			hangerLists.AddRange(otherHangerLists);

			return hangerLists;
		}

		protected virtual IList<MozHangerList> getActiveHangerListsForRootScreenPosition(Vector2 rootScreenPosition)
		{
			var hangerLists = new List<MozHangerList>();

			// With both side lists set, only one of them is active. A Left preference picks
			// hangerListLeft and a Right preference picks hangerListRight. Otherwise a root x past
			// Screen.width / 2 picks the left list: on a 1920-wide screen, x 1200 exceeds 960 and
			// gives hangerListLeft, while x 900 gives hangerListRight.
			if (this.hangerListLeft != null
				&& this.hangerListRight != null)
			{
				var shouldUseRight = false;
				switch (this.HangersDirection)
				{
					case HangerDirectionPreference.Left:
						shouldUseRight = true;
						break;
					case HangerDirectionPreference.Right:
						shouldUseRight = false;
						break;
					default:
						shouldUseRight = rootScreenPosition.x > Screen.width / 2;
						break;
				}

				hangerLists.Add(!shouldUseRight ? this.hangerListRight : this.hangerListLeft);
			}
			else if (this.hangerListLeft != null)
			{
				hangerLists.Add(this.hangerListLeft);
			}
			else if (this.hangerListRight != null)
			{
				hangerLists.Add(this.hangerListRight);
			}

			// The other lists are active whichever side is chosen.
			hangerLists.AddRange(otherHangerLists);

			return hangerLists;
		}
	}
}
