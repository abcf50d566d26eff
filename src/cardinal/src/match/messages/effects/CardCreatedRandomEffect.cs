namespace cardinal.src.match.messages.effects
{
    /// <summary>
    /// Server effect: the card created in its sequence was picked at random, so it is not known in
    /// advance.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class CardCreatedRandomEffect : EffectMessage
    {
    }
}
