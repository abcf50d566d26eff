/*
 * Builds an AchievementComponent from a serialized achievement by composing it with text, image,
 * guild-name and breadcrumb data, plus colour data when a colour list is present. The caller
 * receives the AchievementComponent taken back out of the composition that holds these components.
 */
using solnerex.core.achievements;
using solnerex.core.achievements.serialization;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;
using hydra.enums;
using cardinal.data;
using cardinal.src.rewards.data;
using cardinal.src.dailyGoals.data;

namespace cardinal.src.achievements
{
    public class HydraAchievements : IAchievementFactory
    {
        public AchievementComponent Create(SerializableAchievement achievement)
        {
            ReadOnlyAttribute<LocalizableText> label = achievement.Attributes.GetAttribute<LocalizableText>(HydraAttributes.Name);

			// The name attribute's current value becomes the component's label, while the whole
			// attribute set is passed on to the component and to the text and image data.
			DataComposition composition = new DataComposition(new DataComponent[]
			{
				new AchievementComponent(achievement.AchievementID, label.Value, achievement.Attributes),
				new AchievementTextData(achievement.Attributes),
				new AchievementImageData(achievement.Attributes),
				new GuildNameData(achievement.Attributes.GetAttribute<string>(HydraAttributes.HydraGuildName)),
				new QuestBreadcrumbs(RetrieveBreadcrumbs(achievement))
			});

			// Colour data is added only when the colour list value is non-null.
			Colors[] hydraColors = achievement.Attributes.GetAttribute<Colors[]>(HydraAttributes.HydraColorList).Value;
			if (hydraColors != null)
			{
				composition.Add(new SimpleColorData(hydraColors));
			}

			return composition.GetOne<AchievementComponent>();
		}

		/// <summary>
		/// Returns the guild-affiliation attribute itself, not its current value, for
		/// QuestBreadcrumbs.
		/// </summary>
		private IAttribute<string[]> RetrieveBreadcrumbs(SerializableAchievement achievement) {
			var atr = achievement.Attributes.GetAttribute<string[]>(HydraAttributes.HydraGuildAffiliation);

			return atr;
		}
    }
}
