/*
 * A typed ID for missions, built from either a string or a Guid through TypedID.
 */
using System;

namespace hydra.ids {
  /// <summary>
  /// Mission ID
  /// </summary>
  public class MissionID : solnerex.core.ids.TypedID<MissionID> {
    public MissionID(string id) : base(id) { }
    public MissionID(Guid id) : base(id) { }
  }
}
