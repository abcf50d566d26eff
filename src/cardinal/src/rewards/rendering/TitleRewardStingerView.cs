/*
 * When a subscribed reward composition carries achievement title data, this view fills in the
 * title, description and rarity backer, fades the panel in, holds it, then fades it out. The hold
 * ends after stayOpenDuration seconds or on the first frame any press starts. If the same
 * composition also holds a bonus quest, a BonusQuestsDialog listing that single quest as a new
 * granted reward is executed before the fade-out.
 */
using System.Collections;

using cardinal.src.common;
using cardinal.src.dailyGoals.data;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.ui.commands;

using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.input;

using hydra.enums;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering {
    /// <summary>
    /// Renders title rewards from rewards data composition.
    /// </summary>
    public class TitleRewardStingerView : Subscriber<RewardComponent> {

        [SerializeField]
        private CanvasGroupFader fader;

        [SerializeField]
        private Text titleName;

        [SerializeField]
        private Text titleDescription;

        [SerializeField]
        private Image backer;

        [SerializeField]
        private Sprite commonBacker;
        [SerializeField]
        private Sprite rareBacker;
        [SerializeField]
        private Sprite epicBacker;

        /// <summary>
        /// Seconds the panel stays up after fading in. It is measured with Time.time, so it follows
        /// the game's time scale.
        /// </summary>
        [SerializeField]
        private float stayOpenDuration = 1f;

        protected override void modelChanged() {
            base.modelChanged();
            AchievementTitleData achievementTitleData;
            // Compositions without title data do nothing. Each change that does carry it starts
            // its own coroutine.
            if(model.TryGetOne(out achievementTitleData)) {
                StartCoroutine(playCoroutine(achievementTitleData.LocalizedTitle,
                                             achievementTitleData.LocalizedDescription,
                                             achievementTitleData.Rarity));
            }
        }

        private IEnumerator playCoroutine(string title, string description, Rarities? rarity) {
            titleName.text = title;
            titleDescription.text = description;
            setBacker(rarity);
            yield return fader.FadeTo(1f);
            InputManager input = InputManager.Find();

            float startTime = Time.time;
            // With the default of 1 second and a start at 10.0, the loop exits once Time.time
            // reaches 11.0, or earlier on a press.
            while(Time.time < startTime + stayOpenDuration) {
                if(input.AnyPressStarted) {
                    break;
                }
                yield return null;
            }
            BonusQuestEarned bonusQuest;
            // The bonus quest is wrapped as a single quest entry in its own composition, which
            // then feeds the quest list data.
            if(model.TryGetOne(out bonusQuest)) {
                DataComposition comp = new DataComposition(new GuildQuestData(null, bonusQuest.BonusQuest,
                                                                              GuildQuestData.DisplayState.New,
                                                                              GuildQuestData.Wrapper.GrantedReward));
                var buttonsData = new DialogButtonsData();
                buttonsData.AllowModalCancel = false;
                ShowDialog dialog = new ShowDialog(CommonDialogs.Find().GetDialog("BonusQuestsDialog"),
                    new DataComposition(
                        new QuestListDisplayData(new DataComposition[] { comp },
                                                 -1f, QuestListDisplayData.NotificationType.Modes),
                                                 buttonsData));
       
                CommandUtil.Execute(dialog);
            }
            yield return fader.FadeTo(0f);
        }

        /// <summary>
        /// Set the rarity of the backer here.
        /// </summary>
        /// <param name="rarity">Rarity of the achievemnt</param>
        private void setBacker(Rarities? rarity) {
            // Rarity maps one step up: Uncommon gets the rare backer and Rare gets the epic
            // backer.
            if(rarity != null && rarity == Rarities.Uncommon && rarity.HasValue) {
                backer.sprite = rareBacker;
            } else if(rarity != null && rarity == Rarities.Rare && rarity.HasValue) {
                backer.sprite = epicBacker;
            } else {
                // Null or Common gets the common backer. Any other rarity leaves the backer's
                // current sprite in place.
                if(rarity == null || (rarity == Rarities.Common && rarity.HasValue)) {
                    backer.sprite = commonBacker;
                }
            }
        }
    }
}
