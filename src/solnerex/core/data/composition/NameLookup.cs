namespace solnerex.core.data.composition
{
    /// <summary>
    /// An instance of a <code>NameLookup</code> is some container with an associated name that
    /// can be referred to from elsewhere. The <code>Name</code> property is immutable.
    /// </summary>
    public abstract class NameLookup : VersionedDataComponent
    {
        /// <summary>
        /// Returns the name of this instance.
        /// </summary>
        /// <returns>The name of this instance</returns>
        protected abstract string name();

        /// <summary>
        /// Returns the name of this instance.
        /// </summary>
        public string Name => name();

        /// <summary>
        /// Calls name() each time it runs. For example, a subclass Deck named Main prints Deck -
        /// 'Main'.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - '{1}'", GetType().Name, Name);
        }
    }
}
