using UnityEngine;
using solnerex.core;

/// <summary>
/// Should probably be in K.
/// </summary>
public class AttackDelays : UnityEngine.MonoBehaviour
{
    public enum DelayType { StrikeUnitEffect, StrikePlayerEffect, ReturnStrikeEffect, UnitDeath }

    /// <summary>
    /// How long after a unit reaches the end of the attack before you kill opposing unit.
    /// </summary>
    [SerializeField]
    protected float strikeUnitEffect = 0.5f;

    [SerializeField]
    protected float strikePlayerEffect = 0.4f;

    [SerializeField]
    protected float returnStrikeEffect = 0.1f;

    [SerializeField]
    protected float unitDeath = 0.4f;

    /// <summary>
    /// Looks up the scene instance on every call. A type not listed here returns 0.
    /// </summary>
    public static float GetDelay(DelayType type)
    {
        var delay = 0f;
        var ad = Find();

        switch (type)
        {
            case DelayType.StrikeUnitEffect:
                delay = ad.strikeUnitEffect;
                break;
            case DelayType.StrikePlayerEffect:
                delay = ad.strikePlayerEffect;
                break;
            case DelayType.ReturnStrikeEffect:
                delay = ad.returnStrikeEffect;
                break;
            case DelayType.UnitDeath:
                delay = ad.unitDeath;
                break;
        }

        return delay;
    }

    public static AttackDelays Find()
    {
        return Finder.FindOrThrow<AttackDelays>();
    }


}
