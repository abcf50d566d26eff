/*
 * Turns inspector-editable quest fields into a GuildQuest and an AchievementComponent with a
 * DataComposition of display, reward and dismiss data. Both are built on first access and cached
 * until Clear. Achievement reads Quest for its reward, so building the achievement also builds the
 * quest. Each instance takes its id from a shared static counter when it is constructed, and Quest
 * and Achievement use that same id. RandomQuest fills in reward, progress, guild and image values
 * so test lists can be filled quickly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.dailyGoals.data;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.attributes;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.localization;
using solnerex.core.session;
using hydra.enums;
using hydra.products;
using solnerex.core.products;
using UnityEngine;
using solnerex.core.util;
using hydra.attributes;
using hydra.dailyGoals;
using cardinal.src.rewards.data;

namespace cardinal.src.test
{
    /// <summary>
    /// Serializable lets instances be edited inside the tester components' quest lists in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class TestQuestData
    {
        /// <summary>
        /// The numeric enum values are passed on as currency ids in the reward.
        /// </summary>
        public enum Currencies { Gold = 103950, Gems = 103960, Tickets = 103961 };
        /// <summary>
        /// A static counter, so each instance gets a distinct id. For example, the third instance
        /// gets 00000000-0000-0002-0000-000000000000. The x4 format wraps visually only after
        /// 65535.
        /// </summary>
        static int guidSeed = 0;

        public int PreviousProgress;
        public int CurrentProgress;
        public int MaxProgress = 10;
        public string Name = "Lorem Ipsum";
        public string Requirements = "Lorem ipsum dolor sit amet:";
        public string PreDescription = "Lorem ipsum dolor sit amet, consectetur adipiscing elit.";
        public string PostDescription = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Maecenas lorem dui, porttitor ut sem et.";
        public Currencies RewardType = Currencies.Gold;
        public int RewardAmount = 50;
        public bool SpecialReward = false;
        public string QuestGuild;
        /// <summary>
        /// Both images are stored as enum members, and their ToString names become the image
        /// attribute values, so CRDL_01_022 is passed on as "CRDL_01_022".
        /// </summary>
        public Image PreImage;
        public Image PostImage;
        public bool Dismissable = false;
        
        /// <summary>
        /// The counter advances for every instance, including those made by RandomQuest. For
        /// example, with guidSeed at 10 the middle segment is "000a".
        /// </summary>
        string AchievementID = new Guid("00000000-0000-" + (guidSeed++).ToString("x4") + "-0000-000000000000").ToString();

        public enum Image
        {
            CRDL_01_022,
            CRDL_01_189,
            CRDL_01_191,
            CRDL_01_211,
            CRDL_01_226,
            CRDL_01_273,
            CRDL_01_425,
            CRDL_01_504,
            CRDL_01_515,
            CRDL_01_A08,
        }

        GuildQuest guildQuest;

        public GuildQuest Quest
        {
            get
            {
                // Built lazily and cached; Clear resets it so field edits take effect.
                if (guildQuest == null)
                {
                    var SerializableQuestData = new hydra.dailyGoals.SerializableGuildQuestInfo();

                    // The quest and the achievement wrap the same id string, so QuestDismissTester
                    // can match a quest and its achievement.
                    SerializableQuestData.ID = new AchievementID(AchievementID);
                    SerializableQuestData.Guild = QuestGuild;
                    // Only PreDescription reaches the quest; Name, Requirements, PostDescription
                    // and the images are used only by Achievement.
                    SerializableQuestData.Description = new LocalizableText(PreDescription);
                    // The enum cast passes the currency id, so Gold becomes 103950, and the amount
                    // is taken straight from RewardAmount.
                    var reward = new HydraCurrencyReward(RewardAmount, (int)RewardType, SpecialReward);
                    SerializableQuestData.Reward = new RewardDefinition[] { reward };
                    SerializableQuestData.PreviousProgress = PreviousProgress;
                    SerializableQuestData.CurrentProgress = CurrentProgress;
                    SerializableQuestData.MaxProgress = MaxProgress;
                    SerializableQuestData.IsDismissable = Dismissable;
                    guildQuest = GuildQuest.FromSerializable(SerializableQuestData);
                }
               
                return (guildQuest);
            }
        }

        AchievementComponent achievement;

        public AchievementComponent Achievement
        {
            get
            {
                // Built lazily; the reward is taken from Quest, so it also builds the cached
                // quest.
                if (achievement == null)
                {
                    var id = new AchievementID(AchievementID);

                    var name = new LocalizableText(Name);

                    List<IAttribute> attributes = new List<IAttribute>
                    {
                        HydraAttributes.Description.Factory(new LocalizableText(PreDescription)),
                        HydraAttributes.HydraPostCompletionDescription.Factory(new LocalizableText(PostDescription)),
                        HydraAttributes.HydraGameText.Factory(new LocalizableText(Requirements)),
                        HydraAttributes.CardImage.Factory(PreImage.ToString()),
                        HydraAttributes.ImageURL.Factory(PostImage.ToString()),
                    };

                    var attributesWrapper = new ReadOnlyAttributes(attributes);
                    
                    achievement = new AchievementComponent(id, name, attributesWrapper);

                    // Later components are added to this composition, which QuestDismissTester
                    // reads back through Achievement.Composition.
                    var Data = new DataComposition(achievement);
                    
                    Data.Add<AchievementTextData>(new AchievementTextData(attributesWrapper));

                    Data.Add<AchievementImageData>(new AchievementImageData(attributesWrapper));

                    Data.Add<GuildNameData>(new GuildNameData(HydraAttributes.HydraGuildName.Factory(QuestGuild)));

                    // The earned amount starts at zero whatever the progress fields hold.
                    Data.Add<AmountEarned>(new AmountEarned(0));

                    List<HydraCurrencyReward> rewards = new List<HydraCurrencyReward>();

                    
                    // Amount and currency come from the cached quest rather than the fields, so
                    // the achievement's reward matches the quest's as long as both are built after
                    // the same Clear.
                    HydraCurrencyReward reward = new HydraCurrencyReward(Quest.CurrencyAmount, (int)Quest.CurrencyType, SpecialReward);

                    // Data is passed in, so the reward is created against this achievement's
                    // composition.
                    RewardComponent.Create(reward, RewardContainers.NONE, Data);

                    //Needed for the dismissay functionality
                    Data.Add<QuestDismissableData>(new QuestDismissableData(Dismissable));
                }

                return (achievement);
            }
        }

        /// <summary>
        /// The id is not reset, so objects rebuilt after Clear keep the same id and only pick up
        /// edited field values.
        /// </summary>
        public void Clear()
        {
            this.guildQuest = null;
            this.achievement = null;
        }

        /// <summary>
        /// The null entry lets a quest have no guild.
        /// </summary>
        static readonly ReadOnlyList<string> RandomGuilds = new ReadOnlyList<string>(new List<string>() { "Fighters", "Mages", "Thieves", null });

        public enum QuestGuilds
        {
            None,
            Fighters,
            Mages,
            Thieves
        }

        public static TestQuestData RandomQuest()
        {
            var quest = new TestQuestData();

            // Reward amounts are 10 to 50 in steps of 5, because Range(2, 11) gives 2 to 10.
            quest.RewardAmount = UnityEngine.Random.Range(2, 11) * 5;
            
            // MaxProgress is 1 to 15, and PreviousProgress is always below it.
            quest.MaxProgress = UnityEngine.Random.Range(1, 16);
            // Range with int bounds excludes the maximum, so when MaxProgress is 1,
            // PreviousProgress is always 0.
            quest.PreviousProgress = UnityEngine.Random.Range(0, quest.MaxProgress);
            // CurrentProgress equals PreviousProgress, so QuestProgressTester will advance it.
            quest.CurrentProgress = quest.PreviousProgress;

            // Range(0, Count) gives 0 to 3, so about one quest in four gets the null guild.
            quest.QuestGuild = RandomGuilds[UnityEngine.Random.Range(0, RandomGuilds.Count)];

            // Ten enum members, so 0 to 9 covers every image.
            quest.PreImage = (Image)UnityEngine.Random.Range(0, 10);
            // The post-completion image repeats the pre-completion one, so random quests show a
            // single image.
            quest.PostImage = quest.PreImage;

            return quest;
        }
    }
}
