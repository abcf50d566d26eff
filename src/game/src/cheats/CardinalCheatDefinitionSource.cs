/*
 * Registers the client's local cheat commands by appending one definition for each cheat to the
 * list passed in. All 25 definitions carry the clientOnly tag, and only three of them declare
 * arguments. Every argument is string-typed with an empty second field and differs from the others
 * only in its name and its final flag.
 */
using System.Collections.Generic;
using solnerex.core.cheats;

namespace game.src.cheats
{
    public class CardinalCheatDefinitionSource : LocalCheatDefinitionSource
    {
        public CardinalCheatDefinitionSource()
            : base()
        {

        }

        protected override void setupLocalDefinitions(List<CheatDefinition> definitions)
        {
            // Each definition gives a name, an alias array, its argument definitions and the
            // clientOnly tag; an empty alias array gives the cheat no alias.
            definitions.Add(new CheatDefinition("activateraycast", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("autodraft", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("cleardeckmodtutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("clearloc", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("clearnewtags", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("debuglocale", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("debugtimers", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			// This is the only definition here with an alias, dc.
			definitions.Add(new CheatDefinition("disconnect", new[]{ "dc" }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			// doink takes two arguments, a query with the final flag false and a highlight with
			// the flag true.
			definitions.Add(new CheatDefinition("doink", new string[]{ }, new CheatArgumentDefinition[]{ new CheatArgumentDefinition("query", "", CheatArgType.String, false), new CheatArgumentDefinition("highlight", "", CheatArgType.String, true) }, "clientOnly"));
			definitions.Add(new CheatDefinition("gotocurrency", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("requestailogging", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("resetarenatutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("resetdeckmodtutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("resetnewdecktutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("resetpackstutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("resetprofiletutorial", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			// sendchatmessage takes an account ID and a message, both with the final flag false.
			definitions.Add(new CheatDefinition("sendchatmessage", new string[]{ }, new CheatArgumentDefinition[]{ new CheatArgumentDefinition("accountID", "", CheatArgType.String, false), new CheatArgumentDefinition("message", "", CheatArgType.String, false) }, "clientOnly"));
			definitions.Add(new CheatDefinition("settargetfps", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			// Here showopponenthand has no alias, while ShowOpponentHandCheatCommand's constructor
			// attribute names the alias soh.
			definitions.Add(new CheatDefinition("showopponenthand", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("testcampaignchoice", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			// testscenario has the most arguments, five. The opponent deck ID comes first and has
			// the final flag false; the left and right lane sizes and lane rules follow, each with
			// the flag true.
			definitions.Add(new CheatDefinition("testscenario", new string[]{ }, new CheatArgumentDefinition[]{ new CheatArgumentDefinition("opponent-deck-id", "", CheatArgType.String, false), new CheatArgumentDefinition("left-lane-size", "", CheatArgType.String, true), new CheatArgumentDefinition("right-lane-size", "", CheatArgType.String, true), new CheatArgumentDefinition("left-lane-rule", "", CheatArgType.String, true), new CheatArgumentDefinition("right-lane-rule", "", CheatArgType.String, true) }, "clientOnly"));
			definitions.Add(new CheatDefinition("testsurgepile", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("togglefps", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("togglerequestbonusmatch", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
			definitions.Add(new CheatDefinition("versions", new string[]{ }, new CheatArgumentDefinition[]{ }, "clientOnly"));
        }
    }
}
