/*
 * Background audio choice for a match; GameOptions picks Story for the HydraCampaign handler,
 * Default otherwise.
 */
namespace cardinal.src.match {
    public enum BackgroundAudioType {
        Default,
        Adventure,
        Story
    }
}
