/*
 * On Start, registers this GameObject as the search doinker with DeckEditorDoinkers.
 */
using UnityEngine;

namespace game.deckeditor
{
	public class DeckEditorSearchDoinker : MonoBehaviour
	{
		private void Start()
		{
			solnerex.core.Finder.FindOrThrow<DeckEditorDoinkers>().RegisterSearchDoinker(this.gameObject);
		}
	}
}
