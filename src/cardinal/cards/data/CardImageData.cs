using UnityEngine;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.cards.data
{
	public class CardImageData : AttributeComponent<string>
	{
		/// <summary>
		/// Takes the image value from the set's CardImage attribute.
		/// </summary>
		public CardImageData(ReadOnlyAttributes attributes)
			: base(attributes.GetAttribute<string>(zen.attributes.ZenAttributes.CardImage))
		{

		}

		public CardImageData(IAttribute<string> attribute)
			: base(attribute)
		{
		}

		public string Image { get { return Value; } }

		public override string ToString ()
		{
			// An empty or null image falls back to the base description.
			return !string.IsNullOrEmpty(Value) ? string.Format("{0} - ({1})",
			                                                    GetType(),
			                                                    Value) : base.ToString ();
		}

		/// <summary>
		/// The image without a premium variant; the set names one image per card, so it is that image.
		/// </summary>
		public string BasicImage { get { return Value; } }
	}
}
