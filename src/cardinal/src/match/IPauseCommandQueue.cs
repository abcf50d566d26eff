/*
 * Reports whether taking commands off the queue should be paused.
 */
namespace cardinal.src.match {
    public interface IPauseCommandQueue {
        bool PauseDequeue { get; }
    }
}
