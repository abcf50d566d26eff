namespace solnerex.core.cheats
{
    /// <summary>
    /// One named argument of a cheat, in the order it is typed.
    /// </summary>
    public class CheatArgumentDefinition
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public CheatArgType Type { get; private set; }
        public bool Optional { get; private set; }

        public CheatArgumentDefinition(string name, string description, CheatArgType type, bool optional)
        {
            Name = name;
            Description = description;
            Type = type;
            Optional = optional;
        }
    }
}
