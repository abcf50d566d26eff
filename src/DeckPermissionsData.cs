/*
 * Turns five nullable "cannot" deck attributes into "allow" flags and sums their versions into
 * this component's version. A missing value means the action is allowed.
 */
using System;

using solnerex.core.attributes;
using solnerex.core.data.composition;

using hydra.attributes;

public class DeckPermissionsData : VersionedDataComponent
{
    private readonly ReadOnlyAttribute<bool?> cannotClone;
    private readonly ReadOnlyAttribute<bool?> cannotDelete;
    private readonly ReadOnlyAttribute<bool?> cannotEdit;
    private readonly ReadOnlyAttribute<bool?> cannotRename;
    private readonly ReadOnlyAttribute<bool?> cannotChangeAvatar;

    public DeckPermissionsData(ReadOnlyAttributes attributes)
    {
        cannotClone = attributes.GetAttribute<bool?>(HydraAttributes.CannotCloneDeck);
        cannotDelete = attributes.GetAttribute<bool?>(HydraAttributes.CannotDeleteDeck);
        cannotEdit = attributes.GetAttribute<bool?>(HydraAttributes.CannotEditDeck);
        cannotRename = attributes.GetAttribute<bool?>(HydraAttributes.CannotRenameDeck);
        cannotChangeAvatar = attributes.GetAttribute<bool?>(HydraAttributes.CannotChangeAvatar);
    }
    
    public bool AllowClone
    {
        get
        {
            // Only an explicit true denies. Null and false both allow cloning.
            return cannotClone.Value != true;
        }
    }

    public bool AllowDelete
    {
        get
        {
            return cannotDelete.Value != true;
        }
    }

    public bool AllowEdit
    {
        get
        {
            return cannotEdit.Value != true;
        }
    }

    public bool AllowRename
    {
        get
        {
            return cannotRename.Value != true;
        }
    }
    
    public bool AllowChangeAvatar
    {
        get
        {
            // This is the same rule as the other flags, written with ??: null becomes false, so
            // the avatar change is allowed.
            return !(cannotChangeAvatar.Value ?? false);
        }
    }
    
    public override ulong Version
    {
        get
        {
            // Changing any single permission attribute changes this total, so cached views built
            // from these flags can detect the update.
            return base.Version
                 + cannotClone.Version
                 + cannotDelete.Version
                 + cannotEdit.Version
                 + cannotRename.Version
                 + cannotChangeAvatar.Version;
        }
    }
}
