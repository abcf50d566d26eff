/*
 * Picks the view prefab to use for a datum of type T.
 */
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.prefabs;

namespace cardinal.src.ui {
    public interface IPrefabProvider<T> {
        IView<T> GetPrefab(T datum);
    }
}
