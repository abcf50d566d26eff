using UnityEngine;

namespace zen.src.zen.match.renderer
{
	/// <summary>
	/// Sits on a card that can be selected: Highlight is the object that marks it as selected,
	/// handed in by whatever builds the card's look.
	/// </summary>
	public class SelectedCard : MonoBehaviour
	{
		public GameObject Highlight;
	}
}
