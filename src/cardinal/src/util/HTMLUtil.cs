/*
 * Turns HTML-flavoured text into plain strings. It splits on paragraph and line-break tags and
 * replaces a fixed set of named and numeric entities with their characters.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace cardinal.src.util
{
	public static class HTMLUtil
	{
		/// <summary>
		/// Only all-lowercase and all-uppercase tags split. A mixed-case "&lt;Br&gt;" or a tag with
		/// attributes such as "&lt;p class&gt;" stays in the text.
		/// </summary>
		public static string[] SplitHTMLLines(string value, System.StringSplitOptions options)
		{
			return value.Split(HTML_NEW_LINE_DELIMITERS, options);
		}

		/// <summary>
		/// Matched case-insensitively when decoding, so "&amp;AMP;" and "&amp;amp;" both become
		/// "&amp;".
		/// </summary>
		private static Dictionary<string, string> caseInsensitiveHtmlChars = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
		{
			{"&amp;", "&"},
			{"&rsquo;", "’"},
			{"&#39;", "'"},
			{"&nbsp;", "\u00A0"},
			{"&mdash;", "—"},
			{"&ndash;", "–"},
			{"&rdquo;", "”"},
			{"&ldquo;", "“"},
			{"&quot;", "\""},
			{"&bull;", "•"}
		};
		/// <summary>
		/// Kept case-sensitive because "&amp;oacute;" and "&amp;Oacute;" differ only in case and
		/// map to different letters.
		/// </summary>
		private static Dictionary<string, string> caseSensitiveHtmlChars = new Dictionary<string, string>()
		{
			{"&aacute;", "á"},
			{"&eacute;", "é"},
			{"&iacute;", "í"},
			{"&oacute;", "ó"},
			{"&ntilde;", "ñ"},
			{"&euml;", "ë"},
			{"&uuml;", "ü"},
			{"&ouml;", "ö"},
			{"&Oacute;", "Ó"}
		};

		public static string Decode(string input)
		{
			// The keys contain no regex metacharacters, so each pattern matches its entity
			// literally.
			foreach (KeyValuePair<string, string> currentPair in caseSensitiveHtmlChars)
			{
				input = Regex.Replace(input, currentPair.Key, currentPair.Value);
			}

			// "&amp;" is replaced in the same pass as the others, so "&amp;quot;" may decode
			// twice, to a quote, depending on dictionary order.
			foreach (KeyValuePair<string, string> currentPair in caseInsensitiveHtmlChars)
			{
				input = Regex.Replace(input, currentPair.Key, currentPair.Value, RegexOptions.IgnoreCase);
			}
			return input;
		}

		private static readonly string[] HTML_NEW_LINE_DELIMITERS = new[] {"<p>", "</p>", "<br>", "<P>", "</P>", "<BR>"};
	}

}
