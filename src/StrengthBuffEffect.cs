/*
 * Specialises the generic buff effect for the strength model and adds no behaviour of its own.
 */
using UnityEngine;

public class StrengthBuffEffect : BuffEffect<HydraStrength>
{
}
