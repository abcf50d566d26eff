/*
 * Specializes DebuffEffect to HydraHealth and adds no members of its own.
 */
using cardinal.match.effects;

public class HealthDebuffEffect : DebuffEffect<HydraHealth>
{
}
