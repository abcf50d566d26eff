namespace solnerex.core.data.composition
{
    /// <summary>
    /// The name of another name lookup, read through it each time, so it changes with it; for
    /// example the account's name handed on to a map's player node.
    /// </summary>
    public class NestedName : NameLookup
    {
        private readonly NameLookup inner;

        public NestedName(NameLookup inner)
        {
            this.inner = inner;
        }

        protected override string name()
        {
            return inner.Name;
        }

        public override ulong Version
        {
            get { return base.Version + inner.Version; }
        }
    }
}
