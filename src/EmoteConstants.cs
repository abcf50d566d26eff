/*
 * Holds one string constant used as the purpose value for emote chat messages.
 */
using solnerex.core.data.composition;

public static class EmoteConstants
{
	public const string EMOTE_CHAT_MESSAGE_PURPOSE = "PLAYMAT_EMOTE";
}
