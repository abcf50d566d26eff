/*
 * Finds the one prompter for a scope. It scans every GameObject tagged "FastFind" and gathers
 * their IScopedModalPrompter<TScopes> components. It keeps those whose HandlesScope accepts the
 * scope and that also implement IModalPrompter<TPrompt>. It returns null when none match, and
 * SingleOrDefault throws if two or more match.
 */
using System.Linq;
using UnityEngine;
using solnerex.core.ui.prompt.prompters;
using solnerex.core.ui.prompt.prompts;
using System.Collections.Generic;

namespace solnerex.core.ui.prompt.finders
{

    public static class ScopedModalPrompterFinder<TScopes> where TScopes : System.IComparable
    {
        public static IModalPrompter<TPrompt> FindPrompterForScope<TPrompt>(TScopes scope) where TPrompt : IPrompt
        {
            return GameObject.FindGameObjectsWithTag("FastFind").SelectMany(getScopedPrompters<TPrompt>).Where((scopedPrompter) =>
            {
                return scopedPrompter.HandlesScope(scope);
            }).OfType<IModalPrompter<TPrompt>>().SingleOrDefault();
        }

        private static IEnumerable<IScopedModalPrompter<TScopes>> getScopedPrompters<TPrompt>(GameObject fastFindTaggedObj) where TPrompt : IPrompt
        {
            return fastFindTaggedObj.GetComponents<IScopedModalPrompter<TScopes>>();
        }
    }

}
