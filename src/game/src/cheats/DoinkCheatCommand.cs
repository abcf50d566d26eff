/*
 * Cheat that attaches a test arrow to a match entity found by name. It needs a 'query' argument
 * and takes an optional 'highlight' argument as the arrow's mode, which defaults to 'Center'. The
 * first entity whose display text contains the query gets a new ArrowData with a fresh ID and a
 * test label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.eventTriggers;
using solnerex.core.ids;
using UnityEngine;

namespace game.src.cheats
{
    public class DoinkCheatCommand : Command
    {
        private readonly IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput;
        
        [CheatCommandConstructor("doink", true)]
        public DoinkCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
        {
            this.cheatInput = cheatInput;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData match;
            Finder.FindOrThrow(out match);
            // First throws InvalidOperationException when no 'query' argument was supplied.
            string query = cheatInput.First(x => x.Item1.Name == "query").Item2;

            string mode = "Center";
            // FirstOrDefault returns null when nothing matches, so the null check
            // below keeps the default mode for a missing highlight.
            var highlight = cheatInput.FirstOrDefault(x => x.Item1.Name == "highlight");
            if (null != highlight)
            {
                mode = highlight.Item2;
            }
            
            HydraMatchData matchData = DataProvider.Get<HydraMatchData>();
            var names = matchData.Entities.All.Where(x => x.Value.Has<NameData>());
            solnerex.core.match.EntityComponent target = null;
            foreach (var nameComp in names)
            {
                NameData nd = nameComp.Value.GetOne<NameData>();
                // Display text is lowercased before the substring test, so a lowercase query such
                // as 'gob' matches 'Goblin'. Entities without a name value are skipped, and the
                // first match in enumeration order wins.
                if (nd.Value != null && nd.Value.DisplayText.ToLower().Contains(query))
                {
                    target = nameComp.Value;
                    break;
                }
            }
            if (target == null)
            {
                // When no entity matches, the cheat ends with an exception instead of doing
                // nothing.
                throw new System.Exception("Could not find entity for doink cheat.");
            }
            
            ArrowData data = new ArrowData(new ArrowID(System.Guid.NewGuid()), mode, new solnerex.core.localization.LocalizableText("test.doinker.label"), 0L);
            matchData.Doinkers.Add(target, data);

            yield break;
        }
    }
}
