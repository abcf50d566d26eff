/*
 * Controls the player's own node on the arena map. Start creates a bundle loader for the avatar
 * material and starts a coroutine that sets the avatar once the adventure provider is initialized.
 * A MatchFound listener fills the player-intro subscription with the account's title and name, but
 * only when this account is among the matched players. The rank-up and featured-match coroutines
 * drive the animator and then poll animationState flags each frame until the animation reaches the
 * stage they wait for.
 */
using System.Collections;
using cardinal.adventure;
using cardinal.adventure.adventureMap;
using cardinal.cards.data;
using cardinal.src.account;
using cardinal.src.avatars;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using UnityEngine;
using DataComposition = solnerex.core.data.composition.DataComposition;
using PlayerAvatarProvider = cardinal.src.avatars.PlayerAvatarProvider;
using solnerex.core.session;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;

namespace cardinal.src.adventure.adventureMap {
internal partial class ArenaPlayerNode : ArenaNodeBase {

    [SerializeField] private Renderer imageRenderer;
    [SerializeField] private SubscriptionProvider playerIntro;
    [SerializeField] private ArenaRankIconUpdater rankIconUpdater;
    [SerializeField] private FreeTypePluginTextArea rankUpIconLabelText;
    [SerializeField] private ArenaIntroAnimator intro;
    private BundleLoader<Material> loader;

    protected override void start()
    {
        // The loader must exist before InitializePlayerNode runs, because that coroutine assigns
        // loader.AssetName. Asset names are formatted into "{0}_avatar_mat".
        loader = new BundleLoader<Material>(
        new ComponentTracker(this),
        "{0}_avatar_mat",
        handleLoaderChanged
        );
        StartCoroutine(InitializePlayerNode());
    }

    //Initialize PlayerNode with stored Avatar
	private IEnumerator InitializePlayerNode()
	{
		var provider = Finder.FindOrThrow<AdventureProvider>();
        var avatars = Finder.FindOrThrow<PlayerAvatarProvider>();
        var sessionProvider = Finder.FindOrThrow<SessionProvider>();
        // The listener is registered before the initialization wait, so a MatchFound that arrives
        // during the wait still reaches handleMatchFound.
        sessionProvider.AddListener<MatchFound>(handleMatchFound);
        while (!provider.Initialized)
        {
            yield return null;
        }
        AccountComponent account = Finder.FindOrThrow<AccountProvider>().Account;
        ArchetypeID profileAvatarPortraitID = account.GetOne<AccountAvatarData>().SelectedAvatarId;
        
        // The loop does not break. If several avatars match, the last one wins, and if none match,
        // the loader's AssetName stays unchanged.
        foreach (ArchetypeComponent item in avatars.AvailableAvatars) {
            if (item.ArchetypeID == profileAvatarPortraitID) {
                string avatarImg = item.TryGetOne<CardImageData>().Image;
                loader.AssetName = avatarImg;
            }
        }
    }

    /// <summary>
    /// Scans every player ID in the message for the local account. Only when the account is found
    /// is a fresh composition built and assigned to playerIntro.
    /// </summary>
    private void handleMatchFound(MatchFound msg)
    {
        AccountComponent acc = AccountProvider.Find().Account;
        bool found = false;
        for(int i = 0; i < msg.Players.Length; i++)
        {
            if(msg.Players[i] == acc.AccountID) {
                found = true;
            }
        }

        if(found)
        {
            AccountComponent account = DataProvider.Get<AccountProvider>().Account;
            AccountTitleData titleData;
            DataComposition playerIntroData = new DataComposition(new DataComponent[0]);
            // The title is added only when it exists and its localized text is non-empty, while
            // the name is always added. Both are added as clones.
            if(account.Composition.TryGetOne(out titleData))
            {
                string title = titleData.LocalizedTitle;
                if(!string.IsNullOrEmpty(title))
                {
                    playerIntroData.Add(titleData.Clone());
                }
            }
            playerIntroData.Add(account.GetOne<NameLookup>().Clone());
            playerIntro.Data = playerIntroData;
        }
    }

	/// <summary>
	/// Adding 1 to the nullable tier gives the next enum value, and string.Format writes that
	/// value's member name, or its number if no member has that value. Quest reads the PvE tier and
	/// every other mode reads the PvP tier.
	/// </summary>
	public IEnumerator AnimateRankUp()
	{
        AdventureProvider adventureProvider = AdventureProvider.Find();
        AdventureModes mode = adventureProvider.SelectedMode.Value;
        ArenaViewedSceneCache cache = Finder.FindOrThrow<ArenaViewedSceneCache>();
        // Quest reads the PvE tier from the viewed-scene cache, every other mode the PvP tier;
        // a null tier clears the label.
        hydra.enums.ArenaTiers? tier = mode != AdventureModes.Quest ? cache.PvpTier : cache.PveTier;
        if(tier != null)
        {
            rankUpIconLabelText.Text = L.LT( string.Format("arena.arenaranks.name.{0}", tier + 1));
        }
        else
        {
            rankUpIconLabelText.Text = string.Empty;
        }
        // The trigger starts the animation. The icon is swapped only after the RankUpTransformed
        // flag is set, and the method returns only once AnimatingRankUp clears.
        animator.SetTrigger("RankUp");
        animationState.AnimateRankUp();

        while (!animationState.RankUpTransformed)
        {
            yield return null;
        }

        yield return rankIconUpdater.UpdateActiveTokenCoroutine(true);

        while (animationState.AnimatingRankUp)
        {
            yield return null;
        }
	}

    /// <summary>
    /// Exits through the base Exit. For a featured game it also waits for the match extras to show
    /// before triggering the feature animation.
    /// </summary>
    public override void FlyOut(bool isMatch)
    {
        base.Exit(isMatch);
        if(FeaturedGame)
        {
            StartCoroutine(showFeaturedOnExtrasShown());
        }
    }

    private IEnumerator showFeaturedOnExtrasShown()
    {
        while(!animationState.ShowingMatchExtras)
        {
            yield return null;
        }
        animator.SetTrigger("FeatureMatch");
        intro.SetFeatureMatch(true);
    }

    public override bool IsVictory() {
        return false;
    }

    public override string GetName() {
        return "Player";
    }
}
}
