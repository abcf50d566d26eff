using System.Collections.Generic;

namespace solnerex.core.cheats
{
    /// <summary>
    /// The cheats a game defines on the client; subclasses add theirs in setupLocalDefinitions.
    /// </summary>
    public abstract class LocalCheatDefinitionSource
    {
        public List<CheatDefinition> Definitions { get; private set; }

        protected LocalCheatDefinitionSource()
        {
            Definitions = new List<CheatDefinition>();
            setupLocalDefinitions(Definitions);
        }

        protected virtual void setupLocalDefinitions(List<CheatDefinition> definitions)
        {
        }
    }
}
