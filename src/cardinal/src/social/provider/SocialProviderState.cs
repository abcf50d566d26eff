namespace cardinal.src.social.provider
{
    /// <summary>
    /// Disabled is possible if the social service is disabled remotely (eg. in case of emergency).  Uninitialized until the server initialization endpoint has been called and there is a response.
    /// </summary>
    public enum SocialProviderState
    {
        /// <summary>
        /// Uninitialized is zero, so the default is the state before the server has responded.
        /// </summary>
        Uninitialized = 0,
        InitError,
        Active,
		IntroLocked,
		BulwarkClosed,
        Disabled
    }
}
