/*
 * IsMatch needs 3 to 20 allowed characters, with no comma and no immediately repeated + , - . or
 * _. IsValidChar accepts commas because +-. is a range that includes them.
 */
using System.Text.RegularExpressions;

namespace cardinal.src.account.regex
{
	public static class UsernameRegex
	{
		private const string REGEX = @"^(?!.*([+-._])\1{1,})(?!.*([,]))([+-._0-9A-Za-zŒœŠšŸŽžÀ-öù-ÿ]){3,20}$";
		private const string VALID_CHARS = @"([+-._0-9A-Za-zŒœŠšŸŽžÀ-öù-ÿ])";

		public static bool IsMatch(string username)
		{
			return Regex.IsMatch(username, REGEX);
		}

		public static bool IsValidChar(char c)
		{
			return Regex.IsMatch(c.ToString(), VALID_CHARS);
		}
	}
}
