// Stand-in for the embedded browser plug-in's browser component. No page is loaded or drawn here:
// it keeps the address it was asked to load and the functions a page could call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
    public class Browser : MonoBehaviour
    {
        private readonly Dictionary<string, Action<JSONNode>> functions = new Dictionary<string, Action<JSONNode>>();

        private string url;

        /// <summary>Makes the function callable from the page's scripts under the name.</summary>
        public void RegisterFunction(string name, Action<JSONNode> callback)
        {
            functions[name] = callback;
        }

        public void LoadURL(string url, bool force)
        {
            this.url = url;
        }
    }
}
