/*
 * Lists an icon renderer's integer keys and gives a name for each one.
 */
using solnerex.core;

namespace cardinal.src.ui {
    public interface IIconRendererInspectable {
        int[] GetKeys();
        string GetKeyName(int key);
    }
}
