/*
 * Command that queues the emote as an AvatarLine on the match for Player1's account, then writes a
 * private chat to Player2's account whose text is the emote's enum name and whose tag is
 * PLAYMAT_EMOTE; it finishes without waiting.
 */
using System.Collections;
using cardinal.src.emotes;
using solnerex.core.chat.messages.outgoing;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.session;
using hydra.enums;
using hydra.match;

public class SendEmote : Command
{
    private Emotes emote;
    public SendEmote(Emotes emote)
    {
        this.emote = emote;
    }

    protected override IEnumerator execute()
    {
        HydraMatchData match = DataProvider.Get<HydraMatchData>();
        SessionProvider provider = DataProvider.Get<SessionProvider>();
        match.EnqueueEmote(match.Player1AccountID, new AvatarLine(emote));
        provider.Write(new PrivateChat(match.Player2AccountID, EnumUtil.GetName(emote), "PLAYMAT_EMOTE"));
        yield break;
    }
}
