/*
 * Specializes BuffEffect for the card's HydraHealth attribute.
 */
using hydra.enums;

public class HealthBuffEffect : BuffEffect<HydraHealth> {}
