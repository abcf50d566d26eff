/*
 * Shows a string through an input field so the text can be selected, and sizes the field's layout
 * element to the label's preferred size. Each frame it resyncs whenever the label text, field text
 * or height differs from the stored text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class SelectableText : MonoBehaviour
	{
		[SerializeField]
		InputField input;
		[SerializeField]
		Text label;
		[SerializeField]
		string text = string.Empty;

		RectTransform labelRect;
		LayoutElement layoutElem;

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		private void Awake()
		{
            GameObjectUtil.GetComponentOrThrow(label, out labelRect);
            GameObjectUtil.GetComponentForced(input, out layoutElem);
		}

		private void Update()
		{
			if( label.text != text || input.text != text || layoutElem.preferredHeight != label.preferredHeight)
			{
				// The label is detached while the text is set and the layout is rebuilt, then
				// reattached as the field's text component.
				input.textComponent = null;
				input.text = text;

				LayoutRebuilder.ForceRebuildLayoutImmediate(labelRect);
				layoutElem.ignoreLayout = false;
                layoutElem.minWidth = -1;
                layoutElem.minHeight = -1;                
                layoutElem.preferredWidth = label.preferredWidth;
                layoutElem.preferredHeight = label.preferredHeight;
                    

				input.textComponent = label;

				LayoutRebuilder.ForceRebuildLayoutImmediate(labelRect);
			}
		}
	}
}
