using solnerex.core.account;

namespace solnerex.core.social
{
	/// <summary>
	/// Backend social calls identify a user by AccountID, so every implementation must supply one.
	/// </summary>
	public interface ISocialUser
	{
		/// <summary>
		/// The Warg account ID of this user. This is required to interact with the user via social systems on our backend.
		/// </summary>
		AccountID AccountID { get; }
	}

	/// <summary>
	/// Covariant status lets a derived status type stand where a base one is expected.
	/// </summary>
	public interface ISocialUser<out TStatus> : ISocialUser
	{
		/// <summary>
		/// Status of this user. This may be something like an enum of values the user would see: "Online," "Away," etc.
		/// Or there may be one combined class to capture all of these various possible values via composition/variables.
		/// </summary>
		TStatus CurrentStatus { get; }
	}
}
