/*
 * IsMatch needs 8 to 64 characters drawn from ASCII punctuation, digits, ASCII letters, À to ÿ and
 * Œœ Šš Ÿ Žž. It must contain at least one uppercase letter, one lowercase letter, and one digit
 * or punctuation mark. IsValidChar tests a single character against that set.
 */
using System.Text.RegularExpressions;

namespace cardinal.account.regex
{
   public static class PasswordRegex
   {
      private const string REGEX = @"^(?=.*[!-\/:-@[-`{-~0-9]){1,}(?=.*[A-Z]){1,}(?=.*[a-z]){1,}([!-\/:-@[-`{-~0-9A-Za-zŒœŠšŸŽžÀ-ÿ]){8,64}$";
      private const string VALID_CHARS = @"([!-\/:-@[-`{-~0-9A-Za-zŒœŠšŸŽžÀ-ÿ])";
 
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
