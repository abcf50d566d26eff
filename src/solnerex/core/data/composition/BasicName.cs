namespace solnerex.core.data.composition
{
    /// <summary>
    /// A fixed name, for example an opponent's display name handed to an intro.
    /// </summary>
    public class BasicName : NameLookup
    {
        private readonly string value;

        public BasicName(string value)
        {
            this.value = value;
        }

        protected override string name()
        {
            return value;
        }
    }
}
