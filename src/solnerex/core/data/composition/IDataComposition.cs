namespace solnerex.core.data.composition
{
    /// <summary>
    /// A DataComposition or one of its components: lookups on either go to the composition.
    /// </summary>
    public interface IDataComposition
    {
        DataComposition Composition { get; }

        T GetOne<T>() where T : DataComponent;

        void GetOne<T>(out T retval) where T : DataComponent;

        bool TryGetOne<T>(out T component) where T : DataComponent;

        T TryGetOne<T>() where T : DataComponent;

        T[] GetMany<T>() where T : DataComponent;

        T Add<T>(T component) where T : DataComponent;

        void Add(params DataComponent[] components);

        bool Has<T>() where T : DataComponent;
    }
}
