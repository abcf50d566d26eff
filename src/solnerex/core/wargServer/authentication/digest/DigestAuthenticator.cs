using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace solnerex.core.wargServer.authentication.digest
{
	/// <summary>
	/// Asks the server for a salt, then sends the username with the SHA-1 digest of salt and
	/// password; the password itself never goes over the wire. The reply is kept in the session's
	/// Authentication.
	/// </summary>
	public sealed class DigestAuthenticator : IWargAuthenticator
	{
		bool IWargAuthenticator.Authenticate(WargSession session, ICredentials credentials)
		{
			return Authenticate(session, (IDigestCredentials)credentials);
		}

		public static bool Authenticate(WargSession session, IDigestCredentials credentials)
		{
			session.Write(message("RequestDigestSalt", null));
			var salt = session.Read() as DigestSalt;
			if (salt == null) throw new System.InvalidOperationException("Expected DigestSalt.");

			var value = new Dictionary<string, object>();
			value.Add("username", credentials.Username);
			value.Add("digest", digest(salt.Salt, credentials.Password));
			session.Write(message("AuthenticateDigest", value));
			session.Authentication = AuthenticationResult.FromMessage(session.Read());
			return session.Authentication.Succeeded;
		}

		/// <summary>
		/// Lower-case hex SHA-1 of the salt followed by the password, both UTF-8.
		/// </summary>
		private static string digest(string salt, string password)
		{
			using (var sha1 = SHA1.Create())
			{
				var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(salt + password));
				var hex = new StringBuilder(hash.Length * 2);
				foreach (var b in hash) hex.Append(b.ToString("x2"));
				return hex.ToString();
			}
		}

		private static Dictionary<string, object> message(string name, object value)
		{
			var ret = new Dictionary<string, object>();
			ret.Add("name", name);
			ret.Add("value", value);
			return ret;
		}
	}
}
