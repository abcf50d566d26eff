/*
 * Fixed hanger model for one suppress effect, localized once when it is built. When applied is
 * true, the key gains ".Applied", so the title uses key + ".Applied" and the description uses key
 * + ".Applied.Description"; otherwise they use the plain key and key + ".Description". The count
 * and version stay at 1.
 */
using hydra.enums;
using UnityEngine;

public class SuppressEffectHangerModel : IMozHangerModel
{
    public readonly SuppressEffects SuppressEffect;

    public SuppressEffectHangerModel(SuppressEffects suppressEffect, bool applied)
    {
        SuppressEffect = suppressEffect;

        string suppressEffectKey = EnumUtil.GetLocalizationKey(suppressEffect);

        string key = applied ? suppressEffectKey + ".Applied" : suppressEffectKey;

        Title = L.LT(key);
        Description = L.LT(string.Format("{0}.Description", key));
    }

    public string Title { get; private set; }

    public string Description { get; private set; }

    public Texture Icon { get; private set; }

    public int InstanceCount { get { return 1; } }

    ulong IVersionedModel.Version { get { return 1; } }
}
