using UnityEngine;
using cardinal.src.account.creation;

namespace cardinal.src.ui.inputField
{
	/// <summary>
	/// An input field bound to a validated form value. It shows the value's validity, but only
	/// once the player has left the field, so nothing is flagged while still being typed.
	/// </summary>
	public abstract class InputValidator<T> : FormInputField<T> where T : ValidatedString
	{
		[SerializeField]
		private GameObject validDisplay;

		[SerializeField]
		private GameObject invalidDisplay;

		protected bool selected
		{
			get { return input.isFocused; }
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			input.characterLimit = model.CharacterLimit;
		}

		protected override void update()
		{
			base.update();
			ValidatedString.States state = (null == model) ? ValidatedString.States.UNINITIALIZED : model.State;
			if (validDisplay != null)
			{
				validDisplay.SetActive(!selected && state == ValidatedString.States.Valid);
			}
			if (invalidDisplay != null)
			{
				invalidDisplay.SetActive(!selected && state == ValidatedString.States.Invalid);
			}
		}
	}
}
