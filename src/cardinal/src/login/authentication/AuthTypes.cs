/*
 * Auth type strings; the first two match the options offered by AuthModesData.
 */
namespace cardinal.src.login.authentication
{
	static class AuthTypes
	{
		public const string BEAM = "Hydra";
		public const string Digest = "sha1";
		public const string Device = "HydraDevice";
	}
}
