/*
 * Lists the four special power kinds as enum values.
 */
namespace zen.enums {
  public enum SpecialPowerTypes {
    FivePoints,
    ElderGuardian,
    EnlightenedPath,
    InfiniteGrowth,
  }
}
