/*
 * Adds inspector events to FormToggle. onModelChanged fires after the toggle syncs to a new model.
 * On every toggle change, after the model is updated, onValid fires if the toggle is on and
 * onInvalid fires if it is off.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
	public abstract class RequiredToggle<T> : FormToggle<T> where T : RequiredCheckbox
	{
		[SerializeField] private UnityEvent onModelChanged = new UnityEvent();
		[SerializeField] private UnityEvent onValid = new UnityEvent();
		[SerializeField] private UnityEvent onInvalid = new UnityEvent();
		
		protected override void modelChanged()
		{
			base.modelChanged();
			onModelChanged.Invoke();
		}
		
		protected override void valueChanged(bool isOn)
		{
			base.valueChanged(isOn);

			if (isOn)
				onValid.Invoke();
			else
				onInvalid.Invoke();
		}
	}
}
