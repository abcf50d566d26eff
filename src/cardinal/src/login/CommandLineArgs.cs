/*
 * Reads a launch token and a locale from the process command line on desktop builds. The last
 * argument is parsed as the locale and the one before it as a GUID token. A "-batchmode" argument
 * marks an uninstall run and skips both. The token can be invalidated later, after which Token
 * throws, as it also does when no valid GUID was found.
 */
using System;
using System.Linq;
using System.Text;
using cardinal.src.localization;
using UnityEngine;

namespace cardinal.src.login
{
    public class CommandLineArgs : MonoBehaviour
    {
        private string token;
        public bool TokenInvalidated { get; private set; }
        public bool CommandLineContainsToken { get; private set; }
        public bool HasValidToken { get { return CommandLineContainsToken && !TokenInvalidated; } }
        public TextLocalization.Locale? Locale { get; private set; }
        public bool ShouldUninstall { get; private set; }
        public string Token { get { if (!HasValidToken) { throw new InvalidOperationException("CommandLineAuthToken is not valid."); } return token; } }

        private void Awake()
        {
            // Mobile and editor builds never look for a token.
            if(Application.isMobilePlatform || Application.isEditor)
            {
                CommandLineContainsToken = false;
            }
            else
            {
                CommandLineContainsToken = false;
                string[] commandLineArgs = Environment.GetCommandLineArgs();
                StringBuilder debugMessage = new StringBuilder();
                debugMessage.AppendFormat("{0} CommandLine Arguments", commandLineArgs.Length);
                for(int k = 0; k < commandLineArgs.Length; ++k)
                {
                    debugMessage.AppendLine();
                    // The argument in the token position, second from last, is masked in the log.
                    debugMessage.AppendFormat("\t[{0}] = {1}", k, k == commandLineArgs.Length - 2 ? "<hidden>" : commandLineArgs[k]);
                }
                Debug.Log(debugMessage);
                if (commandLineArgs.Length > 1)
                {
                    ShouldUninstall = commandLineArgs.Contains("-batchmode");

                    if (ShouldUninstall)
                    {
                        Debug.Log("Uninstall Detected");
                        return;
                    }

                    if (commandLineArgs.Length < 2)
                    {
                        Debug.LogError("Command Line must contain at least 2 arguments: AuthToken and Language.");
                        Locale = null;
                        token = null;
                    }
                    else
                    {
                        // For example, "game.exe <guid> ko" gives Locale ko_KR and the GUID as the
                        // token. A non-GUID token leaves CommandLineContainsToken false.
                        Locale = parseLocale(commandLineArgs[commandLineArgs.Length - 1]);
                        token = parseAuthToken(commandLineArgs[commandLineArgs.Length - 2]);
                    }

                    CommandLineContainsToken = (token != null);
                }
            }
        }

        public TextLocalization.Locale? parseLocale(string arg)
        {
            TextLocalization.Locale? candidate;
            if (String.IsNullOrEmpty(arg))
            {
                candidate = null;
            }
            else if (String.Equals("es-419", arg, StringComparison.OrdinalIgnoreCase))
            {
                // This value is matched by its full text, because the two-letter lookup rejects
                // any key that is not exactly two characters long.
                candidate = TextLocalization.Locale.es_419;
            }
            else
            {
                candidate = LocaleProvider.TwoDigitISOToLocale(arg);
            }
            // Empty or unrecognized values fall back to en_US with an error, so this method never
            // returns null.
            if (!candidate.HasValue)
            {
                Debug.LogErrorFormat("Unexpected Locale on command line '{0}' - Defaulting to {1}", arg, LocaleProvider.DEFAULT_LOCALE);
                candidate = LocaleProvider.DEFAULT_LOCALE;
            }
            return candidate;
        }

        private string parseAuthToken(string arg)
        {
            string candidate = null;
            try
            {
                // The Guid constructor throws on malformed input, and the catch turns that into a
                // null token. Re-formatting gives the lowercase hyphenated form, whatever layout
                // was passed.
                Guid g = new Guid(arg);
                candidate = g.ToString();
            }
            catch
            {
                Debug.Log("Tried to parse token from command line args, found  non-GUID: " + arg);
            }
            return candidate;
        }

        public void InvalidateToken()
        {
            // One-way: nothing shown resets it, so HasValidToken stays false afterwards.
            TokenInvalidated = true;
        }
    }
}
