using solnerex.core;
using solnerex.core.data.providers;

public class DragProvider : DataProvider {
    private bool isDragging = false;

    public bool IsDragging {
        get {
            return isDragging;
        }
        set {
            // Marks dirty on every set, including when the value has not changed.
            markDirty();
            isDragging = value;
        }
    }

    /// <summary>
    /// Throws if no DragProvider can be found.
    /// </summary>
    public static DragProvider Find() {
        return Finder.FindOrThrow<DragProvider>();
    }
}
