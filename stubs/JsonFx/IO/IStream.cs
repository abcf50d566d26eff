// Stand-in replacing the JsonFx library's IStream<T>: a stream of items read one at a time.
namespace JsonFx.IO
{
    public interface IStream<T>
    {
        bool IsCompleted { get; }

        // The next item, left in place; default at the end.
        T Peek();

        // The next item, taken; default at the end.
        T Pop();
    }
}
