/*
 * Specializes BuffRemovedEffect to HydraHealth and adds no members of its own.
 */
using cardinal.match.effects;

public class HealthBuffRemovedEffect : BuffRemovedEffect<HydraHealth>
{
}
