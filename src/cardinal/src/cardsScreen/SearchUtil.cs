/*
 * Matches a lowercase search token against rich text, and splits text into lowercase search
 * tokens. CheckWordMatch walks the string one character at a time and ignores anything inside
 * angle brackets. It reports a match only when the token matches from the start of a word and is
 * followed by whitespace, punctuation or the end of the string.
 */
namespace cardinal.src.cardsScreen
{
    using System;
    using System.Collections.Generic;

    public static class SearchUtil
    {
        /// <summary>
        /// Counts how many token characters have matched so far. Only the input character is
        /// lowercased, so the token must already be lowercase, as AddStringAsSearchTokens produces.
        /// </summary>
        private struct TokenProcessor
        {
            public readonly string Token;
            public int CurrentIndex;

            public TokenProcessor(string token)
            {
                this.Token = token;
                this.CurrentIndex = 0;
            }

            public bool CheckMatch(char c)
            {
                bool isMatch = false;
                if (char.ToLower(c) == this.Token[this.CurrentIndex])
                {
                    ++this.CurrentIndex;
                    isMatch = true;
                }
                else
                {
                    // A mismatch restarts the count at zero without retesting c against the first
                    // token character.
                    this.CurrentIndex = 0;
                }
                return isMatch;
            }
        }

        /// <summary>
        /// For token "fire", "Fire, ice" matches the four letters, then the comma ends the word and
        /// the loop breaks with true. "Fireball" fails because 'b' follows the full match.
        /// "Wildfire" fails because 'W' mismatches and the rest of that word is skipped.
        /// </summary>
        public static bool CheckWordMatch(string rawString, string token)
        {
            TokenProcessor tokenProcessor = new TokenProcessor(token);
            bool inHTML = false;
            bool inWord = false;
            bool lastCharWasMatch = false;
            for (int i = 0; i < rawString.Length; i++)
            {
                char c = rawString[i];
                if (c == '<')
                    inHTML = true;
                else if (inHTML)
                {
                    inHTML = c != '>';
                    if (!inHTML)
                    {
                        // Closing a tag restarts matching, so text right after a tag is treated as
                        // the start of a word.
                        tokenProcessor.CurrentIndex = 0;
                        inWord = false;
                    }
                }
                else if (inWord)
                {
                    // Only a plain space ends a skipped word; other whitespace and punctuation
                    // keep skipping.
                    inWord = c != ' ';
                }
                else
                {
                    if (lastCharWasMatch)
                    {
                        // After a full match, the next character decides: a separator confirms the
                        // word and stops the scan.
                        lastCharWasMatch = char.IsWhiteSpace(c) || char.IsPunctuation(c);
                        if (lastCharWasMatch)
                        {
                            break;
                        }
                        // Any other character means the token was only a prefix of a longer word,
                        // so matching restarts on this character.
                        tokenProcessor.CurrentIndex = 0;
                    }

                    if (tokenProcessor.CheckMatch(c))
                    {
                        lastCharWasMatch = tokenProcessor.CurrentIndex >= token.Length;
                    }
                    else
                    {
                        inWord = true;
                    }
                }
            }

            // This is true when the scan broke on a separator or the string ended right after a
            // full match.
            return lastCharWasMatch;
        }

        /// <summary>
        /// Null or empty input adds nothing. Words are split on spaces only, and repeated words
        /// collapse in the HashSet.
        /// </summary>
        public static void AddStringAsSearchTokens(HashSet<string> tokens, string rawString)
        {
            if (string.IsNullOrEmpty(rawString))
                return;

            var tokenArray = rawString.Trim().Split(new char[] { ' ' },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in tokenArray)
            {
                tokens.Add(s.ToLower());
            }
        }
    }
}
