/*
 * Internal source of the page prefab used to create card pages.
 */
namespace cardinal.src.cardsScreen.paging
{
	interface IPagePrefabProvider
	{
		ICardPage GetPagePrefab();
	}
}
