/*
 * Lets a sequence command receive a prefab flavor context.
 */
using solnerex.core.prefabs.implementations.byflavor;

namespace zen.src.match.sequences {
  public interface IObserveContext {
    void SetContext(PrefabFlavorContext context);
  }
}
