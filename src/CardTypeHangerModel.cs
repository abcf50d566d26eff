/*
 * Presents a card type as a hanger entry whose title is localized from the enum's localization
 * key, with an empty description.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.layout.itemlist;
using hydra.enums;
using System;
using UnityEngine;

public class CardTypeHangerModel : IMozHangerModel {
    public readonly CardTypes Type;

    public CardTypeHangerModel(CardTypes type) {
        Type = type;

        var localizationKey = EnumUtil.GetLocalizationKey(type);
        Title = L.LT(localizationKey);
        Description = string.Empty;
    }

    public string Title { get; private set; }
    public string Description { get; private set; }

    public Texture Icon { get; private set; }

    public int InstanceCount {
        get { return 1; }
    }

    /// <summary>
    /// A constant version means the entry never reports a change after it is built.
    /// </summary>
    ulong IVersionedModel.Version {
        get { return 1; }
    }
}
