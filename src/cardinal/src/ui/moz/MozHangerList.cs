/*
 * Shows a vertical list of hanger models. Each SetData call destroys the previous items and
 * generates new ones through CardinalListUtil, with this component as the prefab provider. It then
 * shows a line break at the index of the first model that is neither a buff or debuff hanger nor
 * an attachment hanger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui.moz
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(MonoBounds))]
	public class MozHangerList : MonoBehaviour, IPrefabProvider<IMozHangerModel>
	{
		public RectTransform rectTransform {
			get {
				return (RectTransform)transform;
			}
		}

		public MonoBounds monoBounds {
			get {
				// Looked up on every access; RequireComponent guarantees the component exists.
				return GetComponent<MonoBounds>();
			}
		}
		
		public void SetData(IList<IMozHangerModel> data)
		{
			destroyAll();
			int firstGameEffect = -1;
			// With null data the old items are still destroyed, but the line break keeps its
			// previous state.
			if (data != null)
			{
				for(int i = 0; i < data.Count; i++)
				{
					IMozHangerModel d = data[i];
					// Example: for [buff, attachment, effect], the scan stops at index 2.
					if (!(d is cardinal.src.match.moz.BuffDebuffEffectHangerModel) && !(d is AttachmentHangerModel))
					{
						firstGameEffect = i;
						break;						
					}
				}
				CardinalListUtil.GenerateItems(data, this, transform, items);
				// Zero, meaning the first model is already a game effect, and -1, meaning there is
				// none, both hide the line break, so it only separates effects that follow at
				// least one buff or attachment.
				if (firstGameEffect > 0)
				{
					lineBreak.gameObject.SetActive(true);
					lineBreak.SetSiblingIndex(firstGameEffect);
				}
				else
				{
					lineBreak.gameObject.SetActive(false);
				}
			}
			LayoutRebuilder.MarkLayoutForRebuild((RectTransform)transform);
		}
		
		private void destroyAll()
		{
			foreach (MozHangerRender child in this.items)
				if (child != null)
				{
					// Destroy is deferred to the end of the frame, so the child is unparented
					// first to drop it from the hierarchy and from sibling indexes at once.
					child.transform.SetParent(null, false);
					Destroy(child.gameObject);
				}
			this.items.Clear();
		}
		
		#region IPrefabProvider interface

		solnerex.core.data.IView<IMozHangerModel> IPrefabProvider<IMozHangerModel>.GetPrefab(IMozHangerModel datum)
		{
			// Every model gets the same prefab.
			return hangerPrefab;
		}
		#endregion
		
		[SerializeField] private MozHangerRender hangerPrefab;
		[SerializeField] private Transform lineBreak;
		private readonly List<MozHangerRender> items = new List<MozHangerRender>();
	}
}
