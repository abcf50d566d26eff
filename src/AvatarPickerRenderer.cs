/*
 * Renders one selectable avatar portrait in the picker. Its toggle writes the portrait's avatar
 * into the shared selected-avatar model, and an overlay covers the portrait when a different
 * avatar is chosen. The first SetPortrait loads its image directly. Later changes run a coroutine
 * that sets Busy and fires the FadeImage animator trigger, then animation events call
 * Event_SwapImage to load the pending image and Event_ImageTransitionComplete to clear Busy. While
 * Busy, the toggle is not interactable and SetPortrait throws, so callers have to check Busy
 * before assigning a new avatar.
 */
using System;
using System.Collections;
using solnerex.core.ui;
using System.Runtime.CompilerServices;
using solnerex.core.archetypes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using cardinal.src.assetBundles;
using cardinal.cards.data;
using solnerex.core.data.composition;

class AvatarPickerRenderer : VersionedSubscriber<SelectedAvatarData>, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private GameObject unselected;
    [SerializeField]
    private AssetBundleTexture abt;

    private Animator animator;

    private bool mouseHovering = false;
    
    private ArchetypeComponent avatarData;

    private Toggle toggle;

    private string nextImage;

    private void Awake() {
        GameObjectUtil.GetComponentOrThrow(this, out animator);
        GameObjectUtil.GetComponentOrThrow(this, out toggle);
        updateInteractable();
    }

    protected override void start()
    {
        base.start();
        toggle.onValueChanged.AddListener(Clicked);
    }

    public bool Busy { get; private set; }

    public void SetPortrait(ArchetypeComponent avatarData)
    {
        if (this.avatarData != avatarData)
        {
            // Changing avatars mid-fade is refused rather than queued, because only one pending
            // image is kept.
            if(Busy)
                throw new InvalidOperationException("Animator is busy!");

            bool isNew = this.avatarData == null;
            this.avatarData = avatarData;
            UpdateSelected();
            // The asset name comes from the avatar's card image name, lower-cased: an image named
            // "Abc" loads "abc_avatar_rectangle_png".
            string newImage = string.Format("{0}_avatar_rectangle_png", avatarData.TryGetOne<CardImageData>().Image.ToLower());
            // A portrait getting its first avatar has nothing to fade from, so it loads without
            // animation.
            if(isNew)
                setImage(newImage);
            else
                StartCoroutine(animateImageChange(newImage));
        }
    }

    protected override void dirtyUpdate()
    {
        UpdateSelected();
    }

    public void Clicked(bool isOn)
    {
        // Only switching on writes to the model, so a toggle turning off because another was
        // chosen leaves the selection alone.
        if (isOn)
        {
            model.Avatar = avatarData;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseHovering = true;
        dirtyUpdate();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseHovering = false;
        dirtyUpdate();
    }

    /// <summary>
    /// With no avatar chosen, the toggle and overlay are both off. Otherwise the toggle is on only
    /// for the matching archetype, and the overlay shows on other portraits unless the pointer is
    /// over them.
    /// </summary>
    public void UpdateSelected()
    {
        if (model != null && avatarData != null)
        {
            if(model.Avatar == null)
            {
                toggle.isOn = false;
                unselected.SetActive(false);
            }
            else
            {
                toggle.isOn = model.Avatar.ArchetypeID == avatarData.ArchetypeID;
                bool show = model.Avatar.ArchetypeID != avatarData.ArchetypeID;
                if (show)
                {
                    show = !mouseHovering;
                }
                unselected.SetActive(show);
            }
            updateInteractable();
        }
    }

    /// <summary>
    /// Clickable only with a model, no fade running, and this portrait not already the chosen
    /// avatar, so the selected portrait can't be toggled off by clicking it again.
    /// </summary>
    private void updateInteractable()
    {
        toggle.interactable = model != null
                              && !Busy 
                              && (model.Avatar == null 
                                  || model.Avatar.ArchetypeID != avatarData.ArchetypeID);
    }

    /// <summary>
    /// Called from an animation event partway through the fade. It loads the pending image once and
    /// clears it, so a repeated event does nothing.
    /// </summary>
    public void Event_SwapImage()
    {
        if (nextImage != null)
        {
            setImage(nextImage);
            nextImage = null;
        }
    }

    /// <summary>
    /// Called from the animation event at the end of the fade. Clearing Busy ends the wait loop in
    /// animateImageChange.
    /// </summary>
    public void Event_ImageTransitionComplete()
    {
        Busy = false;
    }

    private void setImage(string newImage)
    {
        abt.LoadAsset(newImage);
    }

    private IEnumerator animateImageChange(string newImage)
    {
        Busy = true;
        nextImage = newImage;
        updateInteractable();
        animator.SetTrigger("FadeImage");
        // Polls once per frame until Event_ImageTransitionComplete runs, then recomputes
        // interactability with Busy cleared.
        while (Busy)
        {
            yield return null;
        }
        updateInteractable();
    }
}
