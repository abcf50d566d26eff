using System.Collections.Generic;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match {
    /// <summary>
    /// The sources (open menus, zoomed views, tutorial screens) that hold the match's time still
    /// while they are registered.
    /// </summary>
    public class PauseTimePool : MonoBehaviour {
        private readonly List<IPausePoolSource> sources = new List<IPausePoolSource>();

        public static PauseTimePool Find() {
            return Finder.FindOrThrow<PauseTimePool>();
        }

        public void AddSource(IPausePoolSource source) {
            if (!sources.Contains(source)) {
                sources.Add(source);
            }
        }

        public void RemoveSource(IPausePoolSource source) {
            sources.Remove(source);
        }
    }
}
