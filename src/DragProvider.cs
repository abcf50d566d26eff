using System.Collections.Generic;
using solnerex.core;
using solnerex.core.data.providers;
using cardinal.match.drag;

public class DragProvider : DataProvider {
    private bool isDragging = false;
    private readonly List<IDragSource> sources = new List<IDragSource>();

    /// <summary>
    /// Set by hand, or read from the registered sources: true while any of them drags.
    /// </summary>
    public bool IsDragging {
        get {
            return isDragging || sources.Exists(source => source.IsDragging);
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

    public void Register(IDragSource source) {
        sources.Add(source);
    }

    public void Unregister(IDragSource source) {
        sources.Remove(source);
    }
}
