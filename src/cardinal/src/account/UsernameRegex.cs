using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account
{
    public static class UsernameRegex
    {
#region public

        public static bool IsMatch(string username)
        {
            // Anchored at both ends, so every character must match: "ab" fails on length, "abc"
            // passes.
            return Regex.IsMatch(username, REGEX);
        }

        public static bool IsValidChar(char c)
        {
            // A lone character cannot repeat, so only the character set and the comma rule decide
            // here.
            return Regex.IsMatch(c.ToString(), VALID_CHARS);
        }

#endregion public

#region private

        // Properties:
        // * Length must be at least 3 and at most 20 chars.
        // * Can consist of a contiguous range of valid characters.
        // * Valid characters are: any number, any letter, +, -, ., _, and common Latin diacritics.
        // * Cannot repeat the same special character contiguously.
        // * Cannot have commas.

        private const string REGEX      = @"^(?!.*([+-._])\1{1,})(?!.*([,]))([+-._0-9A-Za-zŒœŠšŸŽžÀ-öù-ÿ]){3,20}$";
        private const string VALID_CHARS = @"(?!.*([+-._])\1{1,})(?!.*([,]))([+-._0-9A-Za-zŒœŠšŸŽžÀ-öù-ÿ])";

#endregion private

    }

}
