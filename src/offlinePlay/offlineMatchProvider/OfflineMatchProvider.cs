/*
 * Collects action types tagged with SelectableMatchAttribute from assemblies carrying
 * ReflectionSerializerAttribute, groups them by target name and sorts each group so that entries
 * with more selector words come first. GetMatch then walks the group for a name and builds the
 * first type whose selector words all appear among the given qualifiers, so specific entries win
 * over general ones. Awake has to fill the table before GetMatch or RunMatch is called.
 */
using solnerex.core.data;
using offlinePlay.offlineActions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace offlinePlay.offlineMatchProvider
{
    public abstract class OfflineMatchProvider : OfflineMatch
    {
        private Dictionary<string, List<Type>> selectableMatches;

        protected OfflineMatchProvider()
        {

        }

        /// <summary>
        /// Compares b's word count with a's, which sorts descending: "fast red" (2 words) comes
        /// before "fast" (1), and both come before an empty selector (0).
        /// </summary>
        private int CompareMetadata(Type a, Type b)
        {
            return GetAttribute(b).Selector.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length.CompareTo(GetAttribute(a).Selector.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        private IEnumerable<Type> AllSelectableMatchTypes
        {
            get
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.IsDefined(typeof(ReflectionSerializerAttribute), false))
                    {
                        foreach (var type in assembly.GetTypes())
                        {
                            // The attribute check includes inherited attributes, so subclasses of
                            // a tagged action are also registered under the same target name and
                            // selector.
                            if (typeof(OfflineAction).IsAssignableFrom(type) && type.IsDefined(typeof(SelectableMatchAttribute), true))
                            {
                                yield return type;
                            }
                        }
                    }
                }
            }
        }

        private void Awake()
        {
            // Grouping happens on TargetName alone, so several types can share a name, told apart
            // only by their selectors.
            selectableMatches = (from selectableMatch in AllSelectableMatchTypes
                                 group selectableMatch by GetAttribute(selectableMatch).TargetName)
                                 .ToDictionary(grouping => grouping.Key, grouping =>
                                 {
                                     var list = grouping.ToList();
                                     list.Sort(CompareMetadata);

                                     return list;
                                 });
        }

        private SelectableMatchAttribute GetAttribute(Type selectableMatch)
        {
            return selectableMatch.GetCustomAttributes(typeof(SelectableMatchAttribute), true)[0] as SelectableMatchAttribute;
        }

        public void RunMatch(string name, IEnumerable<string> qualifiers)
        {
            RunMatch(GetMatch(name, qualifiers));
        }

        public OfflineAction GetMatch(string name, IEnumerable<string> qualifiers)
        {
            if (selectableMatches.ContainsKey(name))
            {
                foreach (var selectableMatch in selectableMatches[name])
                {
                    var selectors = GetAttribute(selectableMatch).Selector.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Except removes the qualifiers from the selector words, and the entry matches
                    // when none are left. An empty selector therefore matches any qualifiers, and
                    // extra qualifiers never block a match.
                    if (!selectors.Except(qualifiers).Any())
                    {
                        // Every call builds a new instance through the type's public parameterless
                        // constructor.
                        return selectableMatch.GetConstructor(new Type[] { }).Invoke(new object[] { }) as OfflineAction;
                    }
                }
            }
            else
            {
                // An unknown name fails here, while a known name with no fitting selector falls
                // through to the exception below.
                throw new KeyNotFoundException("Couldn't find any selectable match sets named: " + name);
            }

            throw new KeyNotFoundException("Couldn't find a selectableMatch named " + name + " matching: [" + string.Join(", ", qualifiers.ToArray()) + "]");
        }
    }

    public class SelectableMatchAttribute : Attribute
    {
        public SelectableMatchAttribute(string targetName)
        {
            TargetName = targetName;
            Selector = string.Empty;
        }

        public SelectableMatchAttribute(string targetName, string selector)
        {
            TargetName = targetName;
            Selector = selector;
        }

        public string TargetName { get; private set; }
        public string Selector { get; private set; }
    }
}
