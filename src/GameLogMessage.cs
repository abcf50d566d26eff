/*
 * Effect message carrying a logged message, made of a string 'id' and named text variables, with
 * shortcut properties that read both through Message.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

[SolnerexJsonEffect]
public class GameLogMessage : EffectMessage
{
    [JsonName("message")]
    public LoggedMessage Message;

    public class LoggedMessage
    {
        [JsonName("id")]
        public string ulMessage;

        [JsonName("textVars")]
        public Dictionary<string, object> TextVars;
    }

    /// <summary>
    /// These shortcuts dereference Message, so they throw NullReferenceException while Message is
    /// null.
    /// </summary>
    public Dictionary<string, object> TextVars
    {
        get { return Message.TextVars; }
    }

    public string ulMessage
    {
        get { return Message.ulMessage; }
    }
}
