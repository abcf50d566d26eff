/*
 * Input field bound to a form string model. The field stays non-interactable until a model
 * arrives, then shows its value. Edits go back to the model on end edit or through
 * Event_HandleEdit.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.account.creation;

namespace cardinal.src.ui.inputField
{
	[RequireComponent(typeof (InputField))]
	public abstract class FormInputField<T> : Subscriber<T> where T : FormString
	{
		protected InputField input { get; private set; }

		void Awake()
		{
			input = this.GetComponentOrThrow<InputField>();
			input.onEndEdit.AddListener(handleEdit);
			input.interactable = false;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			input.text = model.GetValue();
			input.interactable = true;
		}

		protected override void onDestroy()
		{
			base.onDestroy();
			if (input != null)
			{
				input.onEndEdit.RemoveListener(handleEdit);
			}
		}

		public void Event_HandleEdit()
		{
			handleEdit(input.text);
		}

		void handleEdit(string text)
		{
			// Edits made before a model is assigned are dropped.
			if (model != null)
			{
				model.SetValue(text);
			}
		}
	}
}
