using System.Collections.Generic;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match.effects.runes {
    /// <summary>
    /// The playmat's rune glow: holds the lit glyph texture and the rune modules that are enabled.
    /// </summary>
    public class RuneController : MonoBehaviour {
        public Texture RuneLitTexture;

        private readonly List<IRuneModule> modules = new List<IRuneModule>();

        public static RuneController Find() {
            return Finder.FindOrThrow<RuneController>();
        }

        public void AddModule(IRuneModule module) {
            modules.Add(module);
        }

        public void RemoveModule(IRuneModule module) {
            modules.Remove(module);
        }
    }
}
