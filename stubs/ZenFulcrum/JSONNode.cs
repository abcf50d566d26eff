// Stand-in for the embedded browser plug-in's JSONNode: a value passed from a page's script, such
// as the list of arguments of a call.
using System.Collections.Generic;

namespace ZenFulcrum.EmbeddedBrowser
{
    public class JSONNode
    {
        private readonly object value;

        public JSONNode(object value)
        {
            this.value = value;
        }

        public JSONNode this[int index]
        {
            get { return new JSONNode(((IList<object>)value)[index]); }
        }

        public static explicit operator string(JSONNode node)
        {
            return node.value as string;
        }
    }
}
