/*
 * On every change, fills a card tile list with the subscribed deck's items, and reports to the
 * deck editor whether this area is a deck drop zone.
 */
namespace cardinal.src.card
{
	using hydra.deckeditor.data;
	using UnityEngine;

	// Interface Requires: 
	// DeckCards

	public class DeckCardScrollArea : VersionedSubscriber<DeckCards>, cardinal.src.cardsScreen.IDeckEditorDropZone
	{
		[SerializeField]
		private CardTileListRenderer prefab;

		CardTileListRenderer scroll;

		[SerializeField]
		private bool isDeckDropZoneArea = true;

		[SerializeField]
		private bool autoCreateScroll = true;

		private void Awake()
		{
			if(autoCreateScroll )
			{
				// The list is instantiated once, under this transform.
				scroll = GameObjectUtil.Instantiate<CardTileListRenderer>(prefab, transform);
			} 
		}

		protected override void dirtyUpdate()
		{
			scroll.ModifyContents (this.Model.Items);
		}

		public bool IsDeck
		{
			get { return isDeckDropZoneArea; }
		}
	}
}
