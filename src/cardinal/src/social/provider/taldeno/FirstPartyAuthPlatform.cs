namespace cardinal.src.social.provider.taldeno
{
	/// <summary>
	/// Enumerated 1st Party Auth Platforms used by the Social Hub //FriendsApi.dll ->AUTH_PLATFORM_MAPPING
	/// This list may need to be updated for additional platforms in the future. If these are changed, the service must also be updated.
	/// </summary>
	public enum FirstPartyAuthPlatform
	{
		/// <summary>
		/// Spelling is the contract with the service. Only google and facebook carry no note asking
		/// to check their values.
		/// </summary>
		google,
		
		facebook,
		
		// If you add a Game Center auth platform, verify this value is correct.
		apple_game_center,
		
		// If you add a Steam auth platform, verify this value is correct.
		steam,
		
		// If you add an XB1 auth platform, verify this value is correct.
		xb1,
		
		// If you add a PS4 auth platform, verify this value is correct.
		ps4
	}
}
