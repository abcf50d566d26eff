/*
 * Decides whether a prefab's tag metadata fits the current runtime: it parses the tags into
 * modules and runs a chain of matcher delegates, all of which must pass. The default chain checks
 * quality, then interface; WithName returns a new context with a name matcher appended and leaves
 * the inner one unchanged. Each matcher tests only the first module of its kind in the parsed list
 * and passes if it finds none.
 */
using solnerex.core.prefabs;
using System.Collections.Generic;
using solnerex.core.util;
using System.Linq;

namespace cardinal.src.prefabs.tagModules
{
    public class TagContext : IMetadataMatcher<TagsMetadata>
    {
        private delegate bool Matcher(IList<TagModule> modules);

        private IEnumerable<Matcher> matchers;

        private TagContext()
        {
            matchers = SOLNEREXEnumerable.Only<Matcher>(matchQuality, matchInterface);
        }

        private TagContext(TagContext innerContext, Matcher matcher)
        {
            // Concat only reads the inner chain, so several derived contexts can build on the same
            // base without changing it.
            matchers = Enumerable.Concat(innerContext.matchers, SOLNEREXEnumerable.Only(matcher));
        }

        public static TagContext Default
        {
            get
            {
                return new TagContext();
            }
        }

        public static TagContext WithName(TagContext context, string name)
        {
            return new TagContext(context, new NameMatcher(name).Match);
        }

        public static TagContext WithName(string name)
        {
            return WithName(Default, name);
        }

        public bool Match(TagsMetadata tags)
        {
            // The set drops duplicate tags and gives Deserialize a copy it can remove parsed
            // strings from without touching the metadata.
            var tagSet = new HashSet<string>(tags);
            var parsedTags = new List<TagModule>();
            TagModule.Deserialize(tagSet, parsedTags);

            bool success = true;

            // Matchers run in order and stop at the first failure.
            foreach(Matcher test in matchers)
            {
                if (!test(parsedTags))
                {
                    success = false;
                    break;
                }
            }

            return success;
        }

        private static bool matchQuality(IList<TagModule> tags)
        {
            bool success = true;
            foreach (TagModule item in tags)
            {
                // Only the first QualityTag found decides the result.
                if (item is QualityTag)
                {
                    success = ((QualityTag)item).IsMatch();
                    break;
                }
            }

            return success;
        }

        private static bool matchInterface(IList<TagModule> tags)
        {
            bool success = true;
            foreach (TagModule item in tags)
            {
                if (item is InterfaceTag)
                {
                    success = ((InterfaceTag)item).IsMatch();
                    break;
                }
            }

            return success;
        }

        private class NameMatcher
        {
            private readonly string name;

            public NameMatcher(string name)
            {
                this.name = name;
            }

            public bool Match(IList<TagModule> tags)
            {
                bool success = true;
                foreach (TagModule item in tags)
                {
                    if (item is NameTag)
                    {
                        // A NameTag with an empty name passes for any requested name.
                        success = ((NameTag)item).IsMatch(name);
                        break;
                    }
                }

                return success;
            }
        }
    }
}
