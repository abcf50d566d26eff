/*
 * Shows the deck's total reaction-card count in the sibling Text, formatted with the format string
 * after it passes through L.LT. The text stays empty until the first change.
 */
namespace cardinal.src.cardsScreen
{
	using data;
	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(Text))]
	public class ProphecyCountRenderer : VersionedSubscriber<DeckCountsByType>
	{
		[SerializeField]
		private string format;

		private Text label;

		private void Awake()
		{
			label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);

			label.text = string.Empty;
		}

		protected override void dirtyUpdate()
		{
			label.text = string.Format(L.LT(format), model.TotalReactionCards);
		}
	}
}
