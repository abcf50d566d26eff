/*
 * Splits text in two ways. TokenizeExpression breaks an expression on whitespace and operator
 * symbols, keeps the operators as tokens and drops empty pieces. TokenizeText separates literal
 * text from bracketed expressions, walking characters with a nesting depth so that inner brackets
 * stay inside one expression token.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System;

namespace solnerex.core.ui.text.parsing
{
    public static class Tokenizer
    {
        public static IEnumerable<string> TokenizeExpression(string input)
        {
            return TokenizeExpression(input, OperatorSplitter);
        }
        
        public static IEnumerable<string> TokenizeExpression(string input, Regex splitter)
        {
            string[] tokens = splitter.Split(input);
            // Split leaves empty strings between adjacent delimiters and at the ends; these are
            // filtered out.
            return tokens.Where((string token) => !string.IsNullOrEmpty(token));
        }
        
        /// <summary>
        /// Whitespace lies outside the capture group and is discarded, while captured operators
        /// come back from Split as their own elements; "&lt;=" precedes "&lt;" in the alternation,
        /// so "a&lt;=b" gives "a", "&lt;=", "b".
        /// </summary>
        public static readonly Regex OperatorSplitter = new Regex(@"\s+|(\^|\+|\-|\*|/|==|=|!=|<=|>=|>|<|&&|&|\|\||\||!|\(|\)|\%|\.|,)", RegexOptions.Compiled);
        
        public static IEnumerable<Token> TokenizeText(string text)
        {
            return TokenizeText(text, '[', ']');
        }
		
		public static IEnumerable<Token> TokenizeText(string text, char open, char close)
        {
			StringBuilder currentToken = new StringBuilder();
			int parenthesisStack = 0;
			foreach(char character in text)
			{
				bool consumed = false;
				if(character == open)
				{
					// Only the outermost open bracket is dropped and ends the pending literal;
					// nested ones are kept in the expression text.
					if(parenthesisStack == 0)
					{
						if(currentToken.Length > 0)
						{
							yield return new Token(){Type = TokenType.String, Value = currentToken.ToString()};
							currentToken.Length = 0;
						}
						consumed = true;
					}
					parenthesisStack += 1;
				}
				else if(character == close)
				{
					// Example: "a[b[c]]d" yields String "a", Expression "b[c]" and String "d"; an
					// empty pair "[]" still yields an empty Expression.
					if(parenthesisStack == 1)
					{
						yield return new Token(){Type = TokenType.Expression, Value = currentToken.ToString()};
						currentToken.Length = 0;
						consumed = true;
					}
					// A stray close bracket at depth zero stays in the literal text, and the depth
					// never goes negative.
					parenthesisStack = Math.Max(0, parenthesisStack - 1);
				}
				
				if(!consumed)
				{
					currentToken.Append(character);
				}
			}
			
			// Text after an unclosed bracket is emitted as a String without the bracket, so "a[b"
			// gives "a" and "b".
			if(currentToken.Length > 0)
			{
				yield return new Token(){Type = TokenType.String, Value = currentToken.ToString()};
			}
        }
    }
}
