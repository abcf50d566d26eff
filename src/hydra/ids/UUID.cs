using System;

namespace hydra.ids {
  /// <summary>
  /// Universal Unique ID
  /// </summary>
  public class UUID : solnerex.core.ids.TypedID<UUID> {
    /// <summary>
    /// Typed ID built from a string or a Guid.
    /// </summary>
    public UUID(string id) : base(id) { }
    public UUID(Guid id) : base(id) { }
  }
}
