namespace cardinal.src.card
{
	using solnerex.core.layout.itemlist;
	using UnityEngine;

	/// <summary>
	/// Keeps the confirm button after the list's items whenever the item list changes.
	/// </summary>
	public class PlaymatDiscardAreaCardUpdater : VersionedView<ItemList>
	{
		[SerializeField]
		private GameObject confirmButton;

		private void Awake()
		{
			// Watches the sibling ItemList, so one must be on the same object.
			Model = GetComponent<ItemList>();
		}

		protected override void dirtyUpdate()
		{
			// set to last sibling with hopes that the confirm button stays anchored in this list
			if(confirmButton != null)
			{
				confirmButton.transform.SetAsLastSibling();
			}
		}
	}
}
