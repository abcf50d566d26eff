using System;
using System.Collections.Generic;
using solnerex.core.data.async;
using UnityEngine;

namespace solnerex.core.cheats
{
    /// <summary>
    /// Every cheat definition the build holds; present only in builds with cheats. Request gathers
    /// the definitions of all local sources.
    /// </summary>
    public class AllCheatDefinitions : MonoBehaviour, IAsyncData
    {
        public List<CheatDefinition> Definitions { get; private set; }

        public bool Initialized { get { return Definitions != null; } }

        public void Request()
        {
            var definitions = new List<CheatDefinition>();
            foreach (var type in GetType().Assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(LocalCheatDefinitionSource).IsAssignableFrom(type))
                    definitions.AddRange(((LocalCheatDefinitionSource)Activator.CreateInstance(type, true)).Definitions);
            }
            Definitions = definitions;
        }
    }
}
