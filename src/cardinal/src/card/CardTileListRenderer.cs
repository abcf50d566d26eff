/*
 * Hands a sequence of data compositions to the assigned ItemList; a null sequence is ignored, so
 * the list keeps its current contents.
 */
namespace cardinal.src.card
{
	using UnityEngine;

	using System.Collections;
	using System.Collections.Generic;

	using solnerex.core.data.composition;
	using solnerex.core.layout.itemlist;


	internal class CardTileListRenderer : MonoBehaviour
	{
		[SerializeField]
		private ItemList itemList;

		public void ModifyContents( IEnumerable<DataComposition> items )
		{
			if (items == null) {
				return;
			}
			itemList.SetData (items);
		}
	}
}
