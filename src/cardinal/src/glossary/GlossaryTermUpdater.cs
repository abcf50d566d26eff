/*
 * Rebuilds the term list each time the selected glossary tab component gets a dirty update. It
 * scrolls back to the top, destroys the previous term views, and has CardinalListUtil create one
 * view per term of the selected tab under termParent. The class also serves as the prefab provider
 * for that generation, choosing one of four renderer prefabs from each term's image location.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.ui;
using solnerex.core.data;

namespace cardinal.src.glossary
{
	internal class GlossaryTermUpdater : VersionedSubscriber<SelectedGlossaryTabComponent>, IPrefabProvider<GlossaryTermData>
	{
		[SerializeField]
		private GlossaryTermRenderer prefabLeft;
		[SerializeField]
		private GlossaryTermRenderer prefabRight;
		[SerializeField]
		private GlossaryTermRenderer prefabNone;
		[SerializeField]
		private GlossaryTermRenderer upperLeft;
		
		[SerializeField]
		private Transform termParent;
		[SerializeField]
		private Scrollbar scrollBar;
		
		private List<GlossaryTermRenderer> termViews = new List<GlossaryTermRenderer>();
		
		private float topOfScrollBarValue = 1.0f;
		
		protected override void dirtyUpdate()
		{
			scrollBar.value = topOfScrollBarValue;
			
			// Destroys the views from the end and then clears the list, so no view from the
			// previous tab is left behind.
			for (int i = termViews.Count - 1; i >= 0; i--)
			{
				Destroy(termViews[i].gameObject);
			}
			termViews.Clear();
			
			List<GlossaryTermData> list = new List<GlossaryTermData>(model.SelectedTab.terms);
			CardinalListUtil.GenerateItems(list, this, termParent, termViews);
		}

		IView<GlossaryTermData> IPrefabProvider<GlossaryTermData>.GetPrefab(GlossaryTermData datum)
		{
			GlossaryTermRenderer prefab = null;
			
			// An image location that matches none of these cases leaves the prefab null.
			switch (datum.imageLocation)
			{
				case GlossaryTermData.ImageLocation.Right:
				{
					prefab = prefabRight;
					break;
				}
				case GlossaryTermData.ImageLocation.None:
				{
					prefab = prefabNone;
					break;
				}
				case GlossaryTermData.ImageLocation.Left:
				{
					prefab = prefabLeft;
					break;
				}
				case GlossaryTermData.ImageLocation.UpperLeft:
				{
					prefab = upperLeft;
					break;
				}
			}
			
			return prefab;
		}
	}
}
