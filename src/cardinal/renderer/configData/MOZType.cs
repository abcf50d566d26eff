/*
 * Kinds of MOZ handling, with Copy as the zero default and NoHangers at 4.
 */
namespace cardinal.renderer.configData {
    public enum MOZType {
        Copy,
        InPlace,
        Replace,
        None,
        NoHangers
    }
}
