// Stand-in replacing the JsonFx library's ICycleDetector: notices an object met again inside itself while writing.
namespace JsonFx.Serialization.GraphCycles
{
    public interface ICycleDetector
    {
        // False when the object is already being written further out.
        bool Add(object item);

        void Remove(object item);
    }
}
