using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.subscriptions.attributes
{
	/// <summary>
	/// Sets the text of this object to the value of the attribute
	/// I convert the value of the attribute into a string
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class AttributeToText : AttributeSubscriber
	{
		Text text;
		
		[SerializeField]
		string format = "{0}";
		
		void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(gameObject, out text);
		}
		
		protected override void dirtyUpdate()
		{
			// Only the attribute value is passed, so a format using an index above {0} throws
			// FormatException.
			text.text = string.Format(format,untypedAttribute.Value);
		}
	}
}
