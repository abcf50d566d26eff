/*
 * Effect message carrying localizable prompt text and a flag that marks the prompt as blocking.
 */
using core.data.JSON;
using solnerex.core.localization;
using JsonFx.Json;

[SolnerexJsonEffect]
public class PromptMessage : EffectMessage
{
    [JsonName("message")]
    public LocalizableText Message;

    [JsonName("blocking")]
    public bool Blocking;
}
