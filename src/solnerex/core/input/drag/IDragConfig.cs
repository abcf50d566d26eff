/*
 * Exposes a single read-only drag slop value as a float.
 */
namespace solnerex.core.input.drag {
    public interface IDragConfig {
        float DragSlop{get;}
    }
}
