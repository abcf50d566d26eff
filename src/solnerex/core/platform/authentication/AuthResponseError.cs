using JsonFx.Json;

namespace solnerex.core.platform.authentication
{
	/// <summary>
	/// The body of a refused sign-in.
	/// </summary>
	public class AuthResponseError
	{
		[JsonName("code")]
		public int Code;

		[JsonName("text")]
		public string Text;

		[JsonName("loc_key")]
		public string LocKey;

		[JsonName("info_url")]
		public string InfoUrl;
	}
}
