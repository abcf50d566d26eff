/*
 * Fills a fixed row of portrait renderers with the avatars available for the selected race and
 * lets the player page through races. On each dirty update it asks PlayerAvatarProvider for all
 * available avatars, keeps those whose PlayerRace attribute equals the model's race, and renders
 * them, hiding unused slots. Paginate moves the selected race one step along a wrapping list.
 * While portraits fade, a click shield stays up until no shown portrait is busy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.scenes.transitions.scenetransitions;
using hydra.attributes;
using hydra.enums;
using cardinal.src.avatars;
using solnerex.core;
using solnerex.core.archetypes;
using UnityEngine;

class AvatarPickerSubscriber : VersionedSubscriber<SelectedRace>
{
    [SerializeField]
    private AvatarPickerRenderer[] portraits;

    private SceneTransitionClickShield clickShield;

    private List<ArchetypeComponent> avatarData = new List<ArchetypeComponent>();
    /// <summary>
    /// The initializer is replaced in Awake by the length of the serialized portraits array.
    /// </summary>
    private int portraitCount = 3;
    
    /// <summary>
    /// The order of this list is the paging order, and it wraps at both ends.
    /// </summary>
    private readonly List<Races> raceList = new List<Races>() {Races.Argonian, Races.Breton, Races.DarkElf, Races.HighElf, Races.Imperial,
        Races.Khajiit, Races.Nord, Races.Orc, Races.Redguard, Races.WoodElf};

    private void Awake() {
        portraitCount = portraits.Length;
    }
    
    protected override void start()
    {
        base.start();
        Finder.FindOrThrow(out clickShield);
    }
    
    protected override void dirtyUpdate()
    {
        PlayerAvatarProvider avatarProvider = Finder.FindOrThrow<PlayerAvatarProvider>();
        avatarData.Clear();
        foreach (ArchetypeComponent avatar in avatarProvider.AvailableAvatars)
        {
            Races? race = avatar.GetAttribute<Races?>(HydraAttributes.PlayerRace).Value;
            // Avatars without a race attribute value never match, even if no race is selected.
            if (race == model.Selected && race != null)
            {
                avatarData.Add(avatar);
            }
        }

        renderPortraits();
    }

    private void renderPortraits()
    {
        int index = 0;
        // Slot i gets the i-th matching avatar or is hidden: with 2 matches and 3 slots, the third
        // slot is hidden, and matches beyond the slot count are not shown.
        for (int i = 0; i < portraitCount; i++)
        {
            if (index < avatarData.Count)
            {
                portraits[index].gameObject.SetActive(true);
                portraits[index].SetPortrait(avatarData[i]); 
            }
            else
            {
                portraits[index].gameObject.SetActive(false);
            }
            index++;
        }
    }

    public void Paginate(UnityEngine.EventSystems.BaseEventData data)
    {
        // A scroll with y of 1 or more pages left, and any smaller value, including zero, pages
        // right.
        float gestureDirection = ((UnityEngine.EventSystems.PointerEventData) data).scrollDelta.y;
        Paginate(gestureDirection >= 1);
    }

    public void Paginate(bool isLeft)
    {
        // Ignored while any shown portrait is mid-animation, since SetPortrait throws when busy.
        if (!portraits.Any(shownAndBusy))
        {
            StartCoroutine(clickShieldUpDuringPaginate());
            // Wrapping example: left from Argonian (index 0) goes to WoodElf, and right from
            // WoodElf goes back to Argonian.
            int raceIndex = raceList.IndexOf(model.Selected);
            if (isLeft)
            {
                if (raceIndex == 0)
                {
                    model.Selected = raceList[raceList.Count - 1];
                }
                else
                {
                    model.Selected = raceList[raceIndex-1];
                }
            }
            else
            {
                if (raceIndex == raceList.Count - 1)
                {
                    model.Selected = raceList[0];
                }
                else
                {
                    model.Selected = raceList[raceIndex+1];
                }
            }
            renderPortraits();
        }
    }

    private bool shownAndBusy(AvatarPickerRenderer render)
    {
        return render.isActiveAndEnabled && render.Busy;
    }

    /// <summary>
    /// The shield goes up immediately, then waits one frame so portraits started by the race change
    /// can report Busy before the wait begins.
    /// </summary>
    private IEnumerator clickShieldUpDuringPaginate()
    {
        clickShield.SetClickShieldStatus(true, true);
        //allow everything to register busy
        yield return null;
        // Checks only active and enabled portraits, so hidden slots never hold the shield up.
        while (portraits.Any(shownAndBusy))
        {
            yield return null;
        }
        clickShield.SetClickShieldStatus(false, true);
    }
}
