/*
 * Defines the JSON shapes of profile traffic, namely outgoing requests, the incoming Profile
 * message, and its nested stats and history, plus the scene controller that turns a received
 * Profile into the data composition its subscribers read. SetupProfile builds quest compositions,
 * initializes card-set utilities from the collection, chooses a default card set, and then
 * replaces the quests provider's Data in a single assignment. The ProfileData and TitleData
 * properties read back from whatever that provider holds. The file also contains a renderer that
 * instantiates an arena rank image from a prefab table according to a serialized mode.
 */
using System.Collections;
using cardinal.account;
using cardinal.src.dailyGoals.data;
using cardinal.src.data;
using cardinal.src.profile.data;
using cardinal.src.scenes.transitions;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.progression;
using solnerex.core.session;
using hydra.dailyGoals;
using hydra.enums;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace cardinal.src.profile
{
    /// <summary>
    /// One match history entry with the match type, both participants, and the outcome.
    /// </summary>
    public class GameHistoryItem
    {
        [JsonName("matchType")]
        public MatchHistoryType matchType;
        [JsonName("player")]
        public MatchParticipant Player;
        [JsonName("opponent")]
        public MatchParticipant Opponent;
        [JsonName("outcome")]
        public MatchEndModel.Outcomes Outcome;
    }

    /// <summary>
    /// Colors may arrive empty, and GameHistoryColorRenderer then substitutes a single default
    /// entry.
    /// </summary>
    public class MatchParticipant
    {
        [JsonName("username")]
        public solnerex.core.localization.LocalizableText UserName;
        [JsonName("deckName")]
        public solnerex.core.localization.LocalizableText DeckName;
        [JsonName("colors")]
        public Colors[] Colors;
    }
}

namespace cardinal.src.profile.messages.outgoing
{
    [SolnerexJsonMessage]
    public class GetAllAchievements
    {
    }

    [SolnerexJsonMessage]
    public class GetAllGeneralStats
    {
    }
    
    /// <summary>
    /// Asks for a profile by account id, which is readonly and set only through the constructor.
    /// </summary>
    [SolnerexJsonMessage]
    public class GetProfile
    {
        [JsonName("id")]
        public readonly BEAMID id;
        
        public GetProfile(BEAMID id)
        {
            this.id = id;
        }
    }

    [SolnerexJsonMessage]
    public class SelectActiveCharacter
    {
        [JsonName("story")]
        public ScenarioID story;
    }

    /// <summary>
    /// Carries the archetype id of the avatar to select.
    /// </summary>
    [SolnerexJsonMessage]
    public class SelectAvatar
    {
        [JsonName("avatar")]
        public ArchetypeID Avatar;

        public SelectAvatar(ArchetypeID id) {
            Avatar = id;
        }
    }
}

namespace cardinal.src.profile.messages.incoming
{
    /// <summary>
    /// Names a title by its achievement id.
    /// </summary>
    [SolnerexJsonMessage]
    public class SelectTitle
    {
        [JsonName("id")]
        public AchievementID id;
        
        public SelectTitle(AchievementID id) {
            this.id = id;
        }
    }
}

namespace cardinal.src.profile
{
    /// <summary>
    /// SetupProfile reads Quests, Collection and Avatar.Title from this message and wraps the whole
    /// message in ProfileData, through which renderers reach Arena.
    /// </summary>
    [SolnerexJsonMessage]
    public class Profile : NetworkMessageEvent
    {
        [JsonName("accountID")]
        public BEAMID AccountID;
        [JsonName("avatar")]
        public AvatarInfo Avatar;
        [JsonName("collectionStats")]
        public CollectionStats Collection;
        [JsonName("titles")]
        public Title[] Titles;
        [JsonName("stats")]
        public GeneralStat[] Stats;
        [JsonName("guildQuests")]
        public SerializableGuildQuestInfo[] Quests;
        [JsonName("matchHistory")]
        public GameHistoryItem[] GameHistory; 
        [JsonName("ranked")]
        public RankedStats Ranked;
        [JsonName("arena")]
        public ArenaStats Arena;

        public override string ToString() {
            // Array fields print as their type name rather than their elements, because arrays do
            // not override ToString.
            return $"[Profile: AccountID={AccountID}, Avatar={Avatar}, Collection={Collection}, Titles={Titles}, Stats={Stats}, Quests={Quests}, GameHistory={GameHistory}, Ranked={Ranked}, Arena={Arena}]";
        }
    }

    public class RankedStats
    {
        [JsonName("lifetimeWins")]
        public uint LifetimeWins;
        [JsonName("rankedProgress")]
        public uint RankedProgress;
        [JsonName("yearlyBestRank")]
        public uint YearlyBestRank;
        [JsonName("legendRank")]
        public uint LegendRank;
    }

    public class StringGeneralStat : GeneralStat
    {
        [JsonName("value")]
        public string Value;
    }

    public class Title
    {
        [JsonName("id")]
        public AchievementID ID;
        [JsonName("activations")]
        public int Activations;
    }

    /// <summary>
    /// Fades the camera through black on entry and exit unless the scene was reached by a Scroll
    /// transition, and owns the data of the quests subscription provider.
    /// </summary>
    class ProfileController : HandleSceneTransition
    {
        [SerializeField] 
        private SubscriptionProvider quests;

        /// <summary>
        /// Set numbers excluded when choosing the card set selected by default.
        /// </summary>
        private static readonly ReadOnlyHashSet<int> blacklistedSets =
            new ReadOnlyHashSet<int>(new HashSet<int> { 999, 998 });

        public ProfileData ProfileData
        {
            get { return quests.Data.TryGetOne<ProfileData>(); }
        }
        
        public VersionedTitleData TitleData
        {
            get { return quests.Data.TryGetOne<VersionedTitleData>(); }
        }

        /// <summary>
        /// The screen jumps to black first so that fadeIn has a black screen to fade from. Scroll
        /// arrivals skip both the jump and the fades.
        /// </summary>
        private void Start() {
            if (Finder.FindOrThrow<SessionProvider>().Initialized) {
                if (previousSceneType != SceneTransitionType.Scroll)
                    HydraCameraFade.JumpToBlack();
            }
        }

        protected override IEnumerator fadeIn() {
            if (previousSceneType != SceneTransitionType.Scroll)
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
        }

        /// <summary>
        /// Whether to fade depends on how this scene was entered, not on targetSceneType.
        /// </summary>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            if (previousSceneType != SceneTransitionType.Scroll)
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeToBlack());
        }

        public void SetupProfile(Profile profileData) {
            Achievements achievements = Achievements.Find();

            VersionedList<DataComposition> questCompositions =
                new VersionedList<DataComposition>();

            // Fills questCompositions from the quests as in-progress entries. The loop below
            // relies on it producing one composition per quest, in the same order.
            GuildQuestData.GetQuestCompositions
            (
                profileData.Quests.Select(GuildQuest.FromSerializable),
                achievements,
                GuildQuestData.DisplayState.InProgress,
                questCompositions
            );
            
            // Each quest's dismissable flag is added to the composition at the same index.
            for (int i = 0; i < profileData.Quests.Length; i++) {
                questCompositions[i].Add(new QuestDismissableData(profileData.Quests[i].IsDismissable));
            }

            // CardSetUtil is initialized from this collection before IndexForCardSet converts the
            // chosen set number below.
            CardSetUtil.Initialize(profileData.Collection);

            // Picks the highest set number that is not blacklisted and has at least one collected
            // card; if no set qualifies, the highest set number that is not blacklisted is used.
            int maxSetNum = profileData.Collection.Sets
                    .Where(set => !blacklistedSets.Contains(set.setNum) && set.countByRarity.Any(rarity => rarity.collected > 0))
                    .Select(set => (int?)set.setNum)
                    .Max()
                ?? profileData.Collection.Sets
                    .Where(set => !blacklistedSets.Contains(set.setNum))
                    .Max(set => set.setNum);

            // The default set comes from maxSetNum. For example, with sets 1, 2 and 999 where only
            // 1 and 999 have collected cards, 999 is blacklisted and set 1 is chosen; with nothing
            // collected, set 2 is chosen.
            quests.Data = new DataComposition(
                new QuestListDisplayData(questCompositions, -1, 
                    QuestListDisplayData.NotificationType.Modes),
                new ProfileData(profileData),
                new VersionedTitleData(profileData.Avatar.Title),
                new SelectedCardSetData(CardSetUtil.IndexForCardSet(maxSetNum)));
        }

        /// <summary>
        /// Builds the in-progress composition for a single quest without changing the provider's
        /// data. Unlike SetupProfile, it adds no dismissable flag, and it returns the first result.
        /// </summary>
        public DataComposition GetQuestComposition(SerializableGuildQuestInfo quest) {
            Achievements achievements = Achievements.Find();
            List<DataComposition> questCompositions = new List<DataComposition>();
            
            GuildQuestData.GetQuestCompositions
            (
                Enumerable.Repeat(GuildQuest.FromSerializable(quest), 1),
                achievements,
                GuildQuestData.DisplayState.InProgress,
                questCompositions
            );

            return questCompositions[0];
        }
    }
}

/// <summary>
/// Shows one arena rank image chosen by the serialized type, instantiated under imageParent.
/// </summary>
class ArenaStatsRenderer : VersionedSubscriber<ProfileData>
{
    [SerializeField]
    private ArenaStatsType type;
    [SerializeField]
    private Transform imageParent;
    [SerializeField]
    private cardinal.src.profile.rendering.AvatarRankPrefabs avatarRankPrefabs;

    private GameObject image;

    public enum ArenaStatsType
    {
        Solo,
        Versus,
        Best
    }

    protected override void start()
    {
        base.start ();
        // When no prefab table is assigned, it uses the nearest AvatarRankPrefabs on this object
        // or a parent.
        if (avatarRankPrefabs == null) {
            avatarRankPrefabs = GetComponentInParent<cardinal.src.profile.rendering.AvatarRankPrefabs> ();
        }
    }

    protected override void dirtyUpdate()
    {
        // The previous image is destroyed, so each update leaves one rank image under imageParent.
        if (image != null) {
            Destroy(image);
        }
        switch (type) {
            case ArenaStatsType.Solo:
                // The tier's numeric value is the prefab index: a tier value of 3 instantiates
                // RankPrefabs[3].
                ArenaTiers soloTier = (ArenaTiers)model.Profile.Arena.PveTier;
                image = GameObjectUtil.Instantiate(avatarRankPrefabs.RankPrefabs[(int)soloTier], imageParent);
                break;
            case ArenaStatsType.Versus:
                ArenaTiers pvpTier = (ArenaTiers)model.Profile.Arena.PvpTier;
                image = GameObjectUtil.Instantiate(avatarRankPrefabs.RankPrefabs[(int)pvpTier], imageParent);
                break;
            case ArenaStatsType.Best:
                // The yearly best value indexes the prefab array directly, without an enum
                // conversion.
                uint best = model.Profile.Arena.YearlyBest;
                image = GameObjectUtil.Instantiate(avatarRankPrefabs.RankPrefabs[best], imageParent);
                break;
            // An unknown type leaves image null after the old one is destroyed.
            default:
                break;
        }
    }
}
