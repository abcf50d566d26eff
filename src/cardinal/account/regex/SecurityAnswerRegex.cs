/*
 * Security answers may contain any character, including line breaks. IsMatch checks only for a
 * length of 4 to 200, and IsValidChar accepts every character.
 */
using System.Text.RegularExpressions;

namespace cardinal.account.regex
{
   public static class SecurityAnswerRegex
   {
      private const string REGEX = @"^([\s\S]){4,200}$";
      private const string VALID_CHARS = @"([\s\S])";
 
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
