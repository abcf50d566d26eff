/*
 * Pause source: Indefinite flags an open-ended pause, and ProcessDelta takes a time delta and
 * returns a float.
 */
namespace cardinal.src.match {
    public interface IPausePoolSource {
        bool Indefinite { get; }
        float ProcessDelta(float delta);
    }
}
