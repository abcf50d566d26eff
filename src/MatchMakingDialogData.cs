/*
 * Holds the matchmaking dialog's state: a rotating set of avatar archetypes shown while searching,
 * and the opponent's avatar once a match is found. The constructor fills the current and queued
 * slots from a shuffled queue of indices into the provider's avatar list. AdvanceAvatars moves the
 * queued avatar into the current slot and draws a new one. After FoundMatch sets the opponent's
 * avatar, every draw returns that avatar, so the cycle settles on it. Setting any of the three
 * versioned properties calls markDirty.
 */
using cardinal.src.avatars;
using System;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;
using UnityEngine;

public class MatchmakingDialogData : VersionedDataComponent
{
    /// <summary>
    /// Shuffled indices into avatars.AllAvatars that are still to be shown; it is refilled only
    /// when it runs empty.
    /// </summary>
    private readonly Queue<int> avatarIndices = new Queue<int>();
    /// <summary>
    /// Scratch list used only inside RefreshAvatarQueue, which empties it again at the end.
    /// </summary>
    private readonly List<int> cachedAvatarIndexList = new List<int>();

    private readonly DialogTitleData title;
    private readonly SimpleDialogButtonModel cancel;
    private readonly PlayerAvatarProvider avatars;
    private readonly Archetypes archetypes;

    public VersionedProperty<ArchetypeComponent> ActualOpponentAvatar;
    public VersionedProperty<ArchetypeComponent> CurrentCycleAvatar;
    public VersionedProperty<ArchetypeComponent> QueuedCycleAvatar;

    public bool IsPvP;

    public MatchmakingDialogData(DialogTitleData title, SimpleDialogButtonModel cancel, PlayerAvatarProvider avatars, Archetypes archetypes, bool isPvP)
    {
        this.title = title;
        this.cancel = cancel;
        this.avatars = avatars;
        this.archetypes = archetypes;

        ActualOpponentAvatar = new VersionedProperty<ArchetypeComponent>(markDirty, null);
        CurrentCycleAvatar = new VersionedProperty<ArchetypeComponent>(markDirty, null);
        QueuedCycleAvatar = new VersionedProperty<ArchetypeComponent>(markDirty, null);

        cachedAvatarIndexList.Clear();
        avatarIndices.Clear();
        // Both slots need a value before the first AdvanceAvatars. With no opponent yet, they take
        // the first two entries of a freshly shuffled queue.
        CurrentCycleAvatar.Value = NextAvatar;
        QueuedCycleAvatar.Value = NextAvatar;
        IsPvP = isPvP;
    }

    public bool DisplayedAvatarIsOpponents
    {
        get
        {
            var displayingOpponent = false;
            // True once the opponent's avatar has moved from the queued slot into the current
            // slot, one AdvanceAvatars after FoundMatch. It is also true if a cycled avatar
            // happens to share the opponent's ID.
            if (MatchHasBeenFound && ActualOpponentAvatar.Value != null && ActualOpponentAvatar.Value.ArchetypeID == CurrentCycleAvatar.Value.ArchetypeID)
            {
                displayingOpponent = true;
            }
            return displayingOpponent;
        }
    }

    public bool MatchHasBeenFound { get; private set;}

    public void FoundMatch(LocalizedString name, ArchetypeID opponentAvatar)
    {
        ArchetypeComponent target;
        // A null ID, or an ID missing from archetypes.All, falls back to a random avatar.
        // NextAvatar is read while ActualOpponentAvatar is still null, so it takes the queue path.
        if (opponentAvatar != null && archetypes.All.TryGetValue(opponentAvatar, out target))
        {
            ActualOpponentAvatar.Value = target;
        }
        else
        {
            Debug.LogWarning(string.Format("Unable to find opponents avatar with ID: {0}", opponentAvatar));
            ActualOpponentAvatar.Value = NextAvatar;
        }

        // Placing the opponent in the queued slot means the next AdvanceAvatars shows it.
        QueuedCycleAvatar.Value = ActualOpponentAvatar.Value;

        // Only PvP sets the header to the opponent's name and disables cancel; PvE just reveals
        // the avatar.
        if (IsPvP)
        {
            title.Text.Set("versus.matchmaking.dialog.header.found", name);
            cancel.Enabled = false;
        }

        MatchHasBeenFound = true;
    }

    public void AdvanceAvatars()
    {
        CurrentCycleAvatar.Value = QueuedCycleAvatar.Value;
        QueuedCycleAvatar.Value = NextAvatar;
    }

    /// <summary>
    /// Once ActualOpponentAvatar is set, this returns it on every read and no longer touches the
    /// queue.
    /// </summary>
    private ArchetypeComponent NextAvatar
    {
        get
        {
            ArchetypeComponent nextValue = null;

            if (ActualOpponentAvatar.Value != null)
            {
                nextValue = ActualOpponentAvatar.Value;
            }
            else
            {
                if (avatarIndices.Count == 0)
                {
                    RefreshAvatarQueue();
                }
                // If the refresh enqueued nothing, because the list is empty or every avatar is
                // hidden, Dequeue throws.
                nextValue = avatars.AllAvatars[avatarIndices.Dequeue()];
            }

            return nextValue;
        }
    }

    private void RefreshAvatarQueue()
    {
        for (int i = 0; i < avatars.AllAvatars.Count; i++)
        {
            // Avatars whose hidden attribute is true are skipped; a null value counts as not
            // hidden.
            bool? isHidden = avatars.AllAvatars[i].GetAttribute<bool?>(HydraAttributes.HydraHiddenFromDeckbuilder).Value;
            if (!(isHidden ?? false))
            {
                cachedAvatarIndexList.Add(i);
            }
        }

        // shuffle
        System.Random rng = new System.Random();
        // Walks down from the last position and swaps each position j with index rng.Next(0, j),
        // which lies in 0..j-1. With three indices, j=2 swaps with 0 or 1, then j=1 swaps with 0.
        for (int j = cachedAvatarIndexList.Count - 1; j > 0; j--)
        {
            int k = rng.Next(0, j);
            int tmp = cachedAvatarIndexList[j];
            cachedAvatarIndexList[j] = cachedAvatarIndexList[k];
            cachedAvatarIndexList[k] = tmp;
        }

        avatarIndices.Clear();

        for (int n = 0; n < cachedAvatarIndexList.Count; n++)
        {
            avatarIndices.Enqueue(cachedAvatarIndexList[n]);
        }

        cachedAvatarIndexList.Clear();
    }
}
