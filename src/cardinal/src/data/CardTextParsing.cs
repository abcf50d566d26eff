/*
 * Expands bracketed tokens in card text. A "[var: N]" token becomes the value of attribute N on
 * the given object, localized when it is localizable text and itself expanded recursively. Any
 * other bracketed text just loses its brackets. Nested brackets resolve innermost first through a
 * stack of open positions. On an exception the error is logged and the text is returned as it was
 * before parsing.
 */
using solnerex.core.attributes;
using solnerex.core.localization;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace cardinal.src.data
{
	internal static class CardTextParsing
	{
		private static readonly Regex variables = new Regex(@"var:\s*([0-9]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public static string ParseGameText(string text, IHasAttributes primary)
		{
			try
			{
				text = parseVars(text, primary);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return text;
		}

		private static string parseVars(string text, IHasAttributes primary)
		{
			var stack = new Stack<int>();
			for (int i = 0; i < text.Length; ++i)
			{
				switch (text[i])
				{
					case '[':
						stack.Push(i);
						continue;
					
					case ']':
						break;
					
					default:
						continue;
				}
				
				if (stack.Count > 0)
				{
					int startIndex = stack.Pop(); 
					string variableText = text.Substring(startIndex + 1, i - startIndex - 1);
					string result;
					if (variableText.StartsWith("var:"))
					{
						result = parseVar(variableText, primary);
					}
					else
					{
						result = variableText;
					}
					// Example: in "a[b]c" the ']' at index 3 pops 1 and rebuilds "abc". i becomes
					// 1, so the loop resumes at index 2, just after the inserted text.
					text = text.Substring(0, startIndex) + result + text.Substring(startIndex + variableText.Length + 2);
					i = startIndex + result.Length - 1;
				}
			}
			return text;
		}
		
		private static string parseVar(string text, IHasAttributes primary)
		{
			var match = variables.Match(text);
			if (match.Success)
			{
				string id = match.Groups[1].Captures[0] + "";
				var    attributeId  = int.Parse(id);
				var attr = primary.GetAttribute(attributeId);
				var value = attr.Value == null ? null : attr.Value.ToString();
				if (value != null && attr.Value is LocalizableText)
				{
					value = L.LT(value);
				}

				if (!String.IsNullOrEmpty(value))
				{
					value = ParseGameText(value, primary);
					text  = variables.Replace(text, value, 1);
				}
			}
			return text;
		}
	}
}
