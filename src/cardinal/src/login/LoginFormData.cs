using solnerex.core.data.composition;

namespace cardinal.src.login
{
	public class LoginFormData : DataComponent
	{
		///<summary> Username to authenticate with </summary>
		public string Username;
		///<summary> Password to authenticate with </summary>
		public string Password;

		/// <summary>
		/// True only when both fields are non-null and non-empty.
		/// </summary>
		public bool Valid
		{
			get { return !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password); }
		}
	}
}
