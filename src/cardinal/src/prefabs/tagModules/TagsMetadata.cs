/*
 * Serializable list of tag strings attached to a prefab lookup entry, enumerable as plain strings.
 */
using solnerex.core.util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.src.prefabs.tagModules
{
    [Serializable]
    public struct TagsMetadata : IEnumerable<string>
    {
        [SerializeField]
        private List<string> tags;

        public TagsMetadata(IEnumerable<string> tags)
        {
            // Copies the input, so later changes to the source sequence do not reach the metadata.
            this.tags = new List<string>(tags);
        }

        public IEnumerator<string> GetEnumerator()
        {
            // A default struct leaves tags null, which enumerates as empty instead of throwing.
            return tags != null ? tags.GetEnumerator() : Enumerable.Empty<string>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            if (tags == null)
            {
                return "TagsMetadata tags are NULL!";
            }
            return "TagsMetadata :" + StringUtil.JoinString(tags, ", ");
        }
    }
}
