/*
 * Cheat command "settargetfps" that caps the frame rate at the number given as its only argument.
 * The constructor just keeps the raw argument sequence; parsing happens in execute, which turns
 * off VSync and then sets Unity's target frame rate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.cheats;
using solnerex.core.data.providers;
using hydra.match.messages.outgoing;
using solnerex.core.cheats;

using hydra.match.messages.outgoing;
using zen.src;
using solnerex.core.diagnostics;
using UnityEngine;




namespace game.src.cheats
{
    public class SetTargetFPSCheatCommand : Command
    {
        private readonly IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput;

        [CheatCommandConstructor("settargetfps", true)]
        public SetTargetFPSCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput) {
            this.cheatInput = cheatInput;
        }

        protected override IEnumerator execute()
        {
            Cheats c;
            Finder.FindOrThrow<Cheats>(out c);
            // Single() throws unless exactly one argument was supplied, and int.Parse throws on
            // non-numeric text; for example, the input "30" gives fps 30.
            int fps = int.Parse(cheatInput.Single().Item2);
            QualitySettings.vSyncCount = 0;  // VSync must be disabled
            // Unity ignores targetFrameRate while vSyncCount is non-zero, so the order of these
            // two lines matters.
            Application.targetFrameRate = fps;
            yield return null;
        }
    }
}
