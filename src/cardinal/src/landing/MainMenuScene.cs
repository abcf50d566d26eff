using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.util;
using cardinal.src.scenes;
using cardinal.src.scenes.transitions.core;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.preferences;
using cardinal.data;
using cardinal.landing;
using cardinal.src.account;
using cardinal.src.campaign.data;
using cardinal.src.commerce;
using cardinal.src.commerce.commands;
using cardinal.src.crossMarketing;
using cardinal.src.data;
using cardinal.src.data.pipeline;
using cardinal.src.deck.selection;
using cardinal.src.dailyGoals;
using cardinal.src.dialog;
using cardinal.src.entitlements;
using cardinal.src.input;
using cardinal.src.mobilePromotions;
using cardinal.src.ranked;
using cardinal.src.tutorials;
using cardinal.src.ui;
using cardinal.src.ui.commands;
using cardinal.src.ui.uiTriggers;
using cardinal.src.data.pipeline.commands;
using cardinal.src.landing;
using cardinal.src.ranked.SeasonTimer;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.input;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.iap.store;
using cardinal.src.store.commands;

namespace cardinal.src.landing
{
    class MainMenuScene : MonoBehaviour
    {
        private LandingNavigationAuthority navAuthority;

        [SerializeField]
        private LandingButtonTooltipDemonstrator tooltipDemonstrator;
        [SerializeField]
        private AnimatedPrompt tutorialPrefab;
        [SerializeField]
        private GameObject tutorialAnchor;
        [SerializeField]
        private NewStoriesPromo storiesPromo;
        [SerializeField]
        private Graphic menuShield;
        
        private AccountComponent account;

        bool showBattleUnlocks;

        private void Awake()
        {
            navAuthority = GameObjectUtil.GetComponentForced<LandingNavigationAuthority>(gameObject);
            showBattleUnlocks = Prefs.ShowBattleUnlocksAnim;
        }

        private void Start()
        {
            var escapeOnBack = GameObjectUtil.GetComponentForced<ExitOnBackPressed>(this);
            escapeOnBack.enabled = false;

            menuShield.enabled = true;

            var accountProvider = Finder.FindOrThrow<AccountProvider>();
            account = accountProvider.Account;

            showBattleUnlocks = showBattleUnlocks && !account.GetOne<FeatureLocks>().BattleLocked;

            var commands = new CommandChain(
                new ShowSpinnerWhileWaitingForAsyncData(
                    Finder.FindOrThrow<ProductsProvider>(),
                    Finder.FindOrThrow<IAPStoreFactory>(),
                    Finder.FindOrThrow<PromoCodesProvider>(),
                    Finder.FindOrThrow<QuestProvider>(),
                    Finder.FindOrThrow<WargMotd>()
                ),
                new ChangeSceneIntro(),
                showMessagesIfNeeded(),
                showTutorialsIfNeeded(),
                AppiraterHandler.UpdateLoginCount(),
                this.ShowDeckSelectIfNeeded,
                () => {
                    escapeOnBack.enabled = true;
                }
            );

#if UNITY_EDITOR && ENABLE_ASSET_MODE_TOOLS
                if (!UnityDataPipelineConfig.Find().AssetMode.UseAssetBundles)
                {
                    commands = new CommandChain(
                        new ShowMessageDialog(
                            LHelper.Get("test.startNotInAssetMode"),
                            false,
                            LHelper.Get("test.startNotInAssetMode.ok")
                        ),
                        new ChangeScene(SceneName.Debug)
                    );
                }
                else if (Debug.isDebugBuild && !TestModeUtil.IsTestMode)
                {
                    commands = new CommandChain(
                        new ShowDialog(
                            GlobalPrefabReferences.Find().GetDialog("TestOptionsPreloadDialog")
                        ),
                        commands
                    );
                }
#endif
            CommandUtil.Execute(commands);
        }

        private IEnumerator showMessagesIfNeeded()
        {
            var landingModel = Finder.FindOrThrow<LandingModel>();
            if (landingModel.SkipLanding)
            {
                yield return new ShowEntitlementsAwardedIfNeeded();
                if (!Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>().LandingAccessLimited)
                {
                    var dailyGoals = Finder.FindOrThrow<QuestProvider>();
                    if (dailyGoals.RecentProgress.Count > 0)
                    {
                        yield return CommandUtil.Execute(new ShowQuestProgress(null, true));
                    }

                    if (Prefs.ShowNPQGranted)
                    {
                        yield return new ShowCurrentAndOfferedQuests();
                    }
                }
            }
            else
            {
                // Show any persistent messages
                yield return new ConsumeNotifications();

                if (Prefs.ShowProfileTutorial)
                {
                    var profileTutorial = Finder.FindOrThrow<LandingFunnelToProfileTutorial>();
                    profileTutorial.SetButtonStatusesFromFunnel();
                }

                yield return CommandUtil.Execute(new ShowMotd(false));
                yield return CommandUtil.Execute(new ShowEntitlementsAwardedIfNeeded());
                yield return CommandUtil.Execute(new ShowCardChangesIfNeeded());

                var dailyGoals = Finder.FindOrThrow<QuestProvider>();
                if (!landingModel.SeenQuests || (dailyGoals.QuestChoiceOffers != null && dailyGoals.QuestChoiceOffers.Count > 0))
                {
                    if (dailyGoals.CompletedQuests.Count > 0)
                    {
                        yield return CommandUtil.Execute(new ShowQuestProgress(null, true));
                    }
                    yield return new ShowCurrentAndOfferedQuests();
                }

                if (!landingModel.SeenRankedCountdown)
                {
                    var rankProvider = Finder.FindOrThrow<RankProvider>();
                    yield return new ShowRankedSeasonCountdownDialog(rankProvider.CurrentRank, false, false).Then(landingModel.AcknowledgeRankedCountdown);
                }

                landingModel.MarkLandingSeen();
            }
            menuShield.enabled = false;
        }

        private IEnumerator showTutorialsIfNeeded()
        {
            if (account.GetOne<AccountAvatarData>().SelectedAvatarId != null)
            {
                if (showBattleUnlocks)
                {
                    yield return battleTutorialSequence();
                }

                yield return CommandUtil.Execute(new GoldTutorial());

                if (Prefs.ShowProfileTutorial)
                {
                    yield return profileTutorialSequence();
                }
                else if (Prefs.ShowAdventurePVPUnlockTutorial && !account.GetOne<FeatureLocks>().ArenaVersusLocked)
                {
                    yield return arenaPVPTutorialSequence();
                }
                else if (!account.GetOne<FeatureLocks>().LandingSceneLocked && Prefs.ShowLandingButtonTooltips)
                {
                     yield return StartCoroutine(tooltipDemonstrator.ShowTooltips());
                }
                else if (Prefs.ShowLearnMore &&
                        Finder.FindOrThrow<CampaignProvider>().ScenarioAtIndex(0, 0, 8).Completed)
                {
                    yield return learnMoreSequence();
                }

                yield return storiesPromo.ShowNewStoryPromos();
            }
        }

        private IEnumerator profileTutorialSequence()
        {
            var profileTutorial = Finder.FindOrThrow<LandingFunnelToProfileTutorial>();
            profileTutorial.SetButtonStatusesFromFunnel();
            if (profileTutorial.CheckForTutorial())
            {
                var sceneModel = Finder.FindOrThrow<SceneChangeModel>();
                while (sceneModel.CurrentScene != SceneName.Profile)
                {
                    yield return null;
                }
            }
        }

        private IEnumerator arenaPVPTutorialSequence()
        {
            yield return new WaitForSeconds(1);
            Prefs.ShowAdventurePVPUnlockTutorial.Set(false);

            var prompt = Instantiate(tutorialPrefab);
            prompt.transform.ParentToAndZero(tutorialAnchor.transform);

            var pvpUnlockModel = new AnimatedPrompt.Model
            {
                AutoClose = false,
                HasVO = true,
                Text = (LocalizedString)"tutorial.adventure.pvpUnlock"
            };
            prompt.Show(pvpUnlockModel);

            var input = InputManager.Find();
            while (!input.AnyPressStarted)
            {
                yield return null;
            }

            yield return prompt.CloseAndWait();
            Destroy(prompt.gameObject);
        }

        private IEnumerator battleTutorialSequence()
        {
            yield return new WaitForSeconds(1.5f);
            Prefs.ShowBattleUnlocksAnim.Set(false);

            var prompt = Instantiate(tutorialPrefab);
            prompt.transform.ParentToAndZero(tutorialAnchor.transform);

            var model = new AnimatedPrompt.Model
            {
                AutoClose = true,
                HasVO = true,
                Text = (LocalizedString)"tutorial.battle.battleUnlock"
            };
            prompt.Show(model);

            var input = InputManager.Find();
            while (prompt.State != AnimatedPrompt.States.CLOSED)
            {
                yield return null;
                if (input.AnyPressStarted)
                {
                    prompt.Close();
                }
            }

            Destroy(prompt.gameObject);
        }
        
        private IEnumerator learnMoreSequence()
        {
            Prefs.ShowLearnMore.Set(false);

            yield return new ShowDialog(
                Finder.FindOrThrow<CommonDialogs>()
                      .GetDialog("LearnMoreDialog"), 
                      new DataComposition());
        }

        public void ShowDeckSelectIfNeeded()
        {
            LandingModel landingModel;
            if (Finder.TryFind(out landingModel))
            {
                if (landingModel.OpenMode == LandingModel.OpenModes.DeckSelect)
                {
                    var deckSelect = new ShowBattleDeckSelect(landingModel.GetAutoSelectedDeck(), false);
                    var safeSelect = deckSelect.InterruptOnDisconnect();
                    CommandUtil.Execute(safeSelect);
                    landingModel.Clear();
                }
            }
        }
    }
}
