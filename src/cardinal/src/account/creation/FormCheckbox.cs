/*
 * Boolean form value that defaults to false. SetValue is virtual so subclasses can react to
 * changes.
 */
using solnerex.core.data.composition;

namespace cardinal.src.account.creation
{
	public abstract class FormCheckbox : DataComponent
	{
		private bool value;

		protected FormCheckbox(bool value = false)
		{
			this.value = value;
		}

		public bool GetValue()
		{
			return value;
		}

		public virtual void SetValue(bool value)
		{
			this.value = value;
		}
	}
}
