/*
 * Receives a KabbageContext through SetContext.
 */
using cardinal.src.prefabs;

namespace cardinal.src.match.sequences {
    public interface IObserveContext {
        void SetContext(KabbageContext context);
    }
}
