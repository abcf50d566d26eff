using solnerex.core.data.providers;

namespace solnerex.core.match.data
{
    /// <summary>
    /// Hands the running match's Entities to the scene; not Initialized until the match sets them.
    /// Its version rises with the entities coming and going as well.
    /// </summary>
    public class EntitiesProvider : DataProvider
    {
        public Entities Entities { get; private set; }

        public void Initialize(Entities entities)
        {
            Entities = entities;
            markDirty();
            Initialized = true;
        }

        public override ulong Version
        {
            get { return base.Version + (Entities != null ? Entities.All.Version : 0); }
        }

        /// <summary>
        /// Null when the scene holds no provider.
        /// </summary>
        public static EntitiesProvider Find()
        {
            return Finder.TryFind<EntitiesProvider>();
        }
    }
}
