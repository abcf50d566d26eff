/*
 * Quality levels: Auto is -1, and Low, Medium and High are 0, 1 and 2.
 */
namespace hydra.enums {
    public enum QualitySetting {
        Auto = -1,
        Low = 0,
        Medium = 1,
        High = 2
    }
}
