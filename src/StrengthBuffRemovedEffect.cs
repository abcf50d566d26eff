/*
 * Specializes BuffRemovedEffect to HydraStrength and adds no members of its own.
 */
using cardinal.match.effects;

public class StrengthBuffRemovedEffect : BuffRemovedEffect<HydraStrength>
{
}
