/*
 * Single flag telling whether the debug log should open.
 */
namespace solnerex.core.util {
    public interface IDebugLogOpenControl {
        bool ShouldOpen { get; }
    }
}
