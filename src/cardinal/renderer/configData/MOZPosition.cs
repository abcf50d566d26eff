/*
 * Placement preference for a MOZ: right, above or center, PreferRight being zero.
 */
namespace cardinal.renderer.configData {
    public enum MOZPosition {
        PreferRight,
        PreferAbove,
        PreferCenter
    }
}
