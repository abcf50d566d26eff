using System.Text.RegularExpressions;

namespace cardinal.account.regex
{
   public class EmailRegex
   {
      private const string REGEX = @"\S+@[a-zA-Z0-9-]+\.\S+";
      private const string VALID_CHARS = @"\S";
 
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
