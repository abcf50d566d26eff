/*
 * Finds the first quest, in dictionary enumeration order, whose achievement lists the given
 * breadcrumb, and exposes it as GuildQuestData shown as in progress. The work is lazy: reading
 * Quest or Version rescans only when the summed achievement and quest versions change, and
 * markDirty fires only when the chosen quest id changes.
 */
using System.Linq;
using cardinal.data;
using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.data;
using cardinal.src.profile;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.dailyGoals;

namespace cardinal.src.dailyGoals.models
{
	public class BreadcrumbModel : VersionedModel
	{
		readonly string value;
		readonly Achievements achievements;
		readonly QuestProvider quests;
		readonly ColorsData colors;

		private ulong cached;

		private AchievementID questID;
		private GuildQuestData quest;

		public BreadcrumbModel(string value) : this (value, Finder.FindOrThrow<Achievements>(), Finder.FindOrThrow<QuestProvider>())
		{
		}

		public BreadcrumbModel(string value, Achievements achievements, QuestProvider quests, ColorsData colors = null)
		{
			this.value = value;
			this.achievements = achievements;
			this.quests = quests;
			this.colors = colors;
		}

		private void update()
		{
			// The summed versions serve as the change key; for example, versions 4 and 7 give 11,
			// and a later 4 and 8 give 12, which triggers a rescan.
			ulong version = achievements.Version + quests.Version;

			if(cached != version)
			{
				cached = version;

				AchievementID questID = null;
				AchievementComponent achievement = null;
				GuildQuest quest = null;

				if(achievements.Initialized && quests.Initialized)
				{
					foreach(var q in quests.Quests)
					{
						AchievementComponent a;
						if(achievements.All.TryGetValue(q.Key, out a))
						{
							// The scan stops at the first quest carrying this breadcrumb; for
							// Colors, a quest whose colors are not all in the supplied set still
							// stops the scan but selects nothing.
							if(a.GetOne<QuestBreadcrumbs>().Contains(value))
							{
								if(value.Equals("Colors"))
								{
									if(colors != null && a.GetOne<ColorsData>().All(x => colors.Contains(x)))
									{
										questID = q.Key;
										achievement = a;
										quest = q.Value;
									}
								}
								else
								{
									questID = q.Key;
									achievement = a;
									quest = q.Value;
								}

								break;
							}
						}
					}
				}

				if(this.questID != questID)
				{
					this.questID = questID;

					if(questID == null)
					{
						this.quest = null;
					}
					else
					{
						this.quest = new GuildQuestData(quest, achievement, GuildQuestData.DisplayState.InProgress, GuildQuestData.Wrapper.NONE);
						var composition = new DataComposition();
						composition.Add(this.quest);
					}

					markDirty();
				}
			}
		}

		public GuildQuestData Quest
		{
			get { update(); return quest; }
		}

		public override ulong Version
		{
			get { update();  return base.Version; }
		}
	}
}
