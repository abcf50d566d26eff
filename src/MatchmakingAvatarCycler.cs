/*
 * Animates the matchmaking dialog's avatar cycle by cross-fading between two Image components.
 * While cycling is active, update advances the model every timeBetweenFade + fadeDuration seconds.
 * dirtyUpdate then loads the model's current avatar into the image fading in and fades the other
 * one out. When the shown avatar is the opponent's, cycling stops and a particle flash plays. A
 * model change resets the counter and restarts cycling.
 */
using System;
using cardinal.cards.data;
using cardinal.src.assetBundles;
using solnerex.core.archetypes;
using UnityEngine;
using UnityEngine.UI;

public class MatchmakingAvatarCycler : VersionedSubscriber<MatchmakingDialogData>
{
    public float timeBetweenFade = 0.5f;
    public float fadeDuration = 0.25f;
    [SerializeField] private ParticleSystem flash;
    [SerializeField] private Image image1;
    [SerializeField] private Image image2;
    [SerializeField] private AssetBundleTexture abt;

    private float nextFadeTime = 0.0f;
    /// <summary>
    /// Its parity decides which image fades in on the next redraw.
    /// </summary>
    private int flipCounter = 0;
    private bool cyclingActive = false;
    private readonly Vector2 pivot = new Vector2(0.5f, 0.5f);

    private void Awake()
	{
		flash.gameObject.SetActive(false);
    }

	protected override void start()
    {
        base.start();
        if (image1 != null && image2 != null)
        {
            // Zero-duration fades show image1 fully and hide image2 at start.
            image1.CrossFadeAlpha(1.0f, 0.0f, false);
            image2.CrossFadeAlpha(0.0f, 0.0f, false);
        }
        else
        {
            Debug.LogWarning("Avatar images are null.");
        }
    }

    protected override void modelChanged()
    {
        base.modelChanged();
        flipCounter = 0;
        cyclingActive = true;
        // With the defaults, 0.5 + 0.25, the first advance comes 0.75 s after the model changes.
        nextFadeTime = Time.time + timeBetweenFade + fadeDuration;
    }

    protected override void update()
    {
        base.update();
        if (cyclingActive && Time.time > nextFadeTime)
        {
            nextFadeTime = Time.time + timeBetweenFade + fadeDuration;
            // The counter is bumped before AdvanceAvatars dirties the model, so the next redraw
            // swaps the roles of the two images.
            flipCounter++;
            model.AdvanceAvatars();
        }
    }

	protected override void dirtyUpdate()
	{
        if (image1 == null || image2 == null)
        {
            Debug.LogWarning("Avatar images are null.");
            return;
        }

        Image currentAvatar;
        Image nextAvatar;

        // Even counts fade image1 out and image2 in, and odd counts do the reverse. After the
        // first advance (count 1), image1 fades back in.
        if (flipCounter % 2 == 0)
        {
            currentAvatar = image1;
            nextAvatar = image2;
        }
        else
        {
            currentAvatar = image2;
            nextAvatar = image1;
        }

        var cardImageData = Model.CurrentCycleAvatar.Value.GetOne<CardImageData>();

        // The new avatar goes into the image about to fade in, so the swap shows no blank frame of
        // the outgoing one.
        LoadImage(cardImageData.Image, nextAvatar);

        currentAvatar.CrossFadeAlpha(0.0f, fadeDuration, false);
        nextAvatar.CrossFadeAlpha(1.0f, fadeDuration, false);

        // Tested after the fade starts, so the opponent's avatar is fading in when cycling stops
        // and the flash begins.
        if (model.DisplayedAvatarIsOpponents)
        {
            cyclingActive = false;
            StartFlash();
        }
	}

    private void LoadImage(string imageName, Image nextAvatar)
	{
        // An image name of "Knight" becomes "knight_avatar_rectangle_png". The single
        // AssetBundleTexture is pointed at the incoming image before loading.
        string assetName = string.Format("{0}_avatar_rectangle_png", imageName.ToLower());
        abt.ImageRef = nextAvatar;
        abt.LoadAsset(assetName);        
	}

    private void StartFlash()
    {
        flash.gameObject.SetActive(true);
        flash.Play();
    }
}
