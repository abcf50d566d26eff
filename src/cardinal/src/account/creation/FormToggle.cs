/*
 * Binds a uGUI Toggle to a FormCheckbox model in both directions. The toggle stays
 * non-interactable from Awake until a model arrives. Then modelChanged copies the model's value
 * onto the toggle and enables it, and each user change is written back through valueChanged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
	public abstract class FormToggle<T> : Subscriber<T> where T : FormCheckbox
	{
		protected Toggle toggle {get; private set;}

		private void Awake()
		{
			toggle = GameObjectUtil.GetComponentOrThrow<Toggle>(this);
			toggle.onValueChanged.AddListener(valueChanged);
			toggle.interactable = false;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			// Setting isOn raises onValueChanged when the state differs, so valueChanged also runs
			// and writes the same value back to the model.
			toggle.isOn = model.GetValue();
			toggle.interactable = true;
		}

		protected virtual void valueChanged(bool isOn)
		{
			if (model != null)
			{
				model.SetValue(isOn);
			}
		}
		
		protected override void onDestroy()
		{
			base.onDestroy();
			
			if (toggle != null)
				toggle.onValueChanged.RemoveListener(valueChanged);
		}
	}
}
