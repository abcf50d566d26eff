/*
 * Lets a caller ask an object that holds cached data to clear it.
 */
namespace cardinal.data {
    public interface IHasCachedData {
        void Clear();
    }
}
