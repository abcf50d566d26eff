/*
 * Tag module that ties a prefab to a name, serialized as the prefix plus the name. An empty name
 * is a wildcard that matches any requested name. In specificity order named tags come before empty
 * ones, then shorter names, then by string comparison.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.prefabs.tagModules
{
    public class NameTag : TagModule<NameTag>
    {
        private const string PREFIX = "Name:";
        public string Name;

        public NameTag() : this(string.Empty) { }

        public NameTag(string name)
        {
            // Null becomes empty, so Name is never null right after construction and a missing
            // name acts as the wildcard.
            Name = name ?? string.Empty;
        }

        protected override int sortOrder
        {
            get
            {
                return 10;
            }
        }

        public override string Serialize()
        {
            return PREFIX + Name;
        }

        public bool IsMatch(string name)
        {
            // Equals is case-sensitive: a tag named "Gold" does not match "gold".
            return string.IsNullOrEmpty(Name) || Name.Equals(name);
        }
            
        public override int CompareSpecificity(NameTag other)
        {
            // name modules
            int comparison = 0;

            // empty name comes last
            if (comparison == 0)
            {
                // false sorts before true, so a non-empty name compares lower than an empty one.
                comparison = string.IsNullOrEmpty(Name).CompareTo(string.IsNullOrEmpty(other.Name));
            }

            // shortest name comes first
            // then first by alphabetical order
            if (comparison == 0 && Name != null && other.Name != null)
            {
                // For "Deck" against "Booster" the four-letter name comes first; only equal
                // lengths reach the string comparison.
                comparison = Name.Length.CompareTo(other.Name.Length);

                if (comparison == 0)
                {
                    comparison = Name.CompareTo(other.Name);
                }
            }

            return comparison;
        }

        private class Factory : ModuleFactory<NameTag>
        {
            public override bool TryParse(string value, out NameTag module)
            {
                bool result = false;
                module = null;
                if (value != null && value.StartsWith(PREFIX))
                {
                    // Everything after the prefix becomes the name, so "Name:" alone yields the
                    // empty wildcard.
                    module = new NameTag(value.Substring(PREFIX.Length));
                    result = true;
                }

                return result;
            }
        }
    }
}
