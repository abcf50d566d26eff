namespace solnerex.core.data.async
{
    /// <summary>
    /// Data loaded on request: Request starts the load, and Initialized turns true once the data
    /// has arrived.
    /// </summary>
    public interface IAsyncData
    {
        bool Initialized { get; }

        void Request();
    }

    public interface IAsyncData<T> : IAsyncData
    {
        T Data { get; }
    }
}
