/*
 * Writes the deck's count for one configured card type into the sibling Text, using a localization
 * key built for that type.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
	[UnityEngine.RequireComponent(typeof (Text))]
	public class TypeCountRenderer : VersionedSubscriber<DeckCountsByType>
	{
		[UnityEngine.SerializeField] private hydra.enums.CardTypes type;

		private const string FORMAT = "deckInfo.countsByType.{0}.label";
		private UnityEngine.UI.Text label;

		private void Awake()
		{
			label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
			label.text = string.Empty;
		}

		protected override void dirtyUpdate()
		{
			int count;
			// A type missing from Counts leaves count at 0, so the label still shows.
			model.Counts.TryGetValue(type, out count);
			// The enum name is inserted into the key, and the count is passed as the localization
			// argument.
			label.text = solnerex.core.util.StringUtil.ParseNewLines(L.LT(string.Format(FORMAT, type), count));
		}
	}
}
