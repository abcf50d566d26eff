namespace solnerex.core.data
{
    /// <summary>
    /// Something that shows a model of type T.
    /// </summary>
    public interface IView<T>
    {
        T Model { get; set; }
    }
}
