/*
 * Fixed hanger model for one status: its title is localized once from the status's localization
 * key and its description from that key plus ".Description", while the instance count and the
 * version stay constant at 1.
 */
using hydra.enums;
using UnityEngine;

public class StatusHangerModel : IMozHangerModel
{
    public readonly Statuses Status;

    public StatusHangerModel(Statuses status)
    {
        Status = status;

        string key = EnumUtil.GetLocalizationKey(status);

        Title = L.LT(key);
        Description = L.LT(string.Format("{0}.Description", key));
    }

    public string Title { get; private set; }

    public string Description { get; private set; }

    public Texture Icon { get; private set; }

    public int InstanceCount { get { return 1; } }

    /// <summary>
    /// A constant version means observers never see this model change.
    /// </summary>
    ulong IVersionedModel.Version { get { return 1; } }
}
