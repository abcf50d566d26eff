/*
 * Presents one attachment entity as a hanger list entry with an image. The constructor reads the
 * entity's name, game text and image components once and keeps them, so Title and Description read
 * the current values from those components.
 */
using cardinal.src.match.moz;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.layout.itemlist;
using solnerex.core.match;
using UnityEngine;
using hydra.enums;
using cardinal.cards.data;

public class AttachmentHangerModel : IMozHangerWithImageModel {
    public readonly EntityComponent Entity;
    private int instanceCount;

    private readonly NameLookup title;
    private readonly CardGameText gameText;
    private readonly CardImageData imageData;

    public AttachmentHangerModel(EntityComponent attachment, int instanceCount) {
        Entity = attachment;
        title = attachment.GetOne<NameLookup>();
        gameText = attachment.GetOne<CardGameText>();
        imageData = attachment.GetOne<CardImageData>();
        this.instanceCount = instanceCount;
    }

    public int InstanceCount {
        get { return instanceCount; }
    }

    public string Title {
        get { return title.Name; }
    }

    public string Description {
        get { return gameText.GameText; }
    }

    ulong IVersionedModel.Version {
        // Summing the three component versions means a version change on any one component changes
        // the reported value, which tells the list to refresh.
        get { return title.Version + gameText.Version + imageData.Version; }
    }

    public DataComposition DisplayData {
        get { return Entity.Composition; }
    }
}
