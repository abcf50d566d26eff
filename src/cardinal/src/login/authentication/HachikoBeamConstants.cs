namespace cardinal.src.login.authentication
{
	/// <summary>
	/// The HTTP status the sign-in service answers for credentials it refuses.
	/// </summary>
	public static class HachikoBeamConstants
	{
		public const int UNAUTHORIZED = 401;
	}
}
