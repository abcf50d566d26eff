/*
 * Drives the campaign screen: once the CampaignProvider is initialized, Start binds the selected
 * scenario's data, plays the scene intro and any pending quest and welcome dialogs, then either
 * plays the pre-game cutscene or goes straight to the play UI. The cutscene is one chained
 * coroutine (panel fade-out, frame transition, movie, transition back, play UI), held in
 * cutsceneCommand so SignalClosing can interrupt it and in playMovie so skip handlers and
 * OnDestroy can reach the movie. The play button opens story deck select through openDeckSelect,
 * guarded by busy, and the replay button reruns the cutscene. Ambient audio follows the selected
 * chapter's absolute index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.cards.data;
using cardinal.preferences;
using cardinal.src.campaign.cinemas;
using cardinal.src.campaign.data;
using cardinal.src.dailyGoals;
using cardinal.src.deck.selection;
using cardinal.src.landing;
using cardinal.src.movies;
using cardinal.src.movies.commands;
using cardinal.src.ui;
using cardinal.src.ui.commands;
using solnerex;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.appsflyer;
using solnerex.core.audio.components;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign.ui
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public class CampaignScene : MonoBehaviour
	{
		[SerializeField]
		private DisableFeatureMediatorButton playButton;

		[SerializeField]
		private GameObject mographObject;

		[SerializeField]
		private GameObject campaignControlsPanel;

		[SerializeField]
		private CampaignDialogFramePlayer framePlayer;

		[SerializeField]
		private GameObject replayButton;

		private FadableCanvasGroup campaignControlsPanelFader;

		private CanvasGroup campaignControlsCanvasGroup;

		private PlayMovieRenderer playMovie;

		[SerializeField]
		private FadableCanvasGroup headerLabels;

		[SerializeField]
		private TranscriptRenderer transcriptRenderer;

		[SerializeField]
		private CampaignMovieFileLoader movieLoader;

		private CampaignProvider campaign;

		private InterruptableCommand cutsceneCommand;

		[SerializeField]
		private string ambientChannel = "Ambient";

		[SerializeField]
		private string actViewAmbient = "Main";

		[SerializeField]
		private string chapterAmbientFormat = "Story/c01/ch{0:00}";

		public float dialogDelay = 1.5f;

		private BackgroundAudio backgroundAudio;

		/// <summary>
		/// Set while deck select opened from the play button is running, so repeated clicks start
		/// no second coroutine; it is cleared only when that selection is canceled.
		/// </summary>
		private bool busy;

		private void Awake()
		{
			// The play button stays non-interactable until showPlayUI enables it.
			playButton.interactable = false;
			playButton.onClick.AddListener(playClicked);
			campaignControlsPanelFader = campaignControlsPanel.GetComponent<FadableCanvasGroup>();
			campaignControlsCanvasGroup = campaignControlsPanel.GetComponent<CanvasGroup>();
			// The controls panel starts fully transparent so it can fade in later.
			campaignControlsPanel.GetComponent<CanvasGroup>().alpha = 0f;
		}

		private IEnumerator Start()
		{
			campaign = Finder.FindOrThrow<CampaignProvider>();
			Finder.FindOrThrow<BackgroundAudio>(out backgroundAudio);
			SubscriptionProvider provider = GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(gameObject);
			// Selected and the chapter lookups below are read only after the provider reports it
			// is initialized.
			while (!campaign.Initialized)
			{
				yield return null;
			}
			bool campaignScenarioSelected = campaign.Selected != null;
			if (campaignScenarioSelected)
			{
				provider.Data = campaign.Selected.Composition;
				setAmbient(campaign.AbsoluteChapterIndex(campaign.Selected));
			}
			else
			{
				mographObject.SetActive(false);
			}
			// The cutscene is skipped when nothing is selected, when the provider says it need not
			// be viewed, or when the scene should open straight into deck select.
			bool skipCutscene = !campaignScenarioSelected || !campaign.ShouldViewSelectedCutscene() || campaign.GetOpenToDeckSelect();
			// Replay button and controls panel are hidden at once, with no fade, before the intro
			// plays.
			ToggleButtonActive(replayButton, false, false);
			setShowCampaignPanel(false, 0f);
			ChangeSceneIntro intro = new ChangeSceneIntro();
			// Forwards each step the intro enumerates, then keeps yielding frames until it reports
			// Completed.
			foreach (object step in intro)
			{
				yield return step;
			}
			campaign.ResetCampaignConfigurationConditions();
			while (!intro.Completed)
			{
				yield return null;
			}
			QuestProvider questProvider = Finder.FindOrThrow<QuestProvider>();
			if (questProvider.RecentProgress.Count > 0)
			{
				yield return CommandUtil.Execute(new ShowQuestProgress(null, true));
			}
			if (Prefs.ShowNPQGranted)
			{
				yield return new ShowCurrentAndOfferedQuests(new AchievementID[0]);
			}
			// The welcome dialog shows only when chapter 1 is complete and chapter 2 is not; after
			// chapter 1 is complete the preference is turned off either way, so the check does not
			// repeat.
			if (Prefs.ShowWelcomeMessage && campaign.GetChapterByNumber(1u).Completed)
			{
				if (!campaign.GetChapterByNumber(2u).Completed)
				{
					DataComposition prompt = MessageDialog.Create("campaign.welcome.title", "campaign.welcome.message", MessageDialog.OpenSounds.DEFAULT, false, "common.dialog.ok");
					yield return new ShowDialog(Finder.FindOrThrow<CommonDialogs>().GetDialog("WelcomeDialog"), prompt);
				}
				Prefs.ShowWelcomeMessage.Set(false);
			}
			if (skipCutscene)
			{
				// showPlayUI runs as its own coroutine while the static image and movie loader are
				// set up here.
				this.StartCoroutine(showPlayUI());
				StaticMovieImageLoader staticMovieLoader = mographObject.GetComponent<StaticMovieImageLoader>();
				CampaignMovieFileLoader campaignMovieLoader = mographObject.GetComponent<CampaignMovieFileLoader>();
				if (staticMovieLoader != null && campaignMovieLoader != null)
				{
					// Selected can be null here when the cutscene was skipped for lack of a
					// selection, so it is updated before its card image is read.
					if (campaign.Selected == null)
					{
						campaign.UpdateSelectedToLatest();
					}
					staticMovieLoader.SetImage(campaign.Selected.GetOne<CardImageData>().Image);
					campaignMovieLoader.gameObject.SetActive(true);
					campaignMovieLoader.Reopen(false);
				}
			}
			else
			{
				this.StartCoroutine(playCutscene());
			}
		}

		private void OnDestroy()
		{
			// An unfinished movie is skipped when the scene is destroyed.
			if (playMovie != null && !playMovie.Completed)
			{
				playMovie.Skip();
			}
		}

		public void SignalClosing()
		{
			// Interrupts a running cutscene chain and drops the reference, so a second call does
			// nothing.
			if (cutsceneCommand != null && !cutsceneCommand.Completed)
			{
				cutsceneCommand.Interrupt();
				cutsceneCommand = null;
			}
		}

		private void setShowCampaignPanel(bool show, float duration)
		{
			StartCoroutine(setShowCampaignPanelEnumerator(show, duration));
		}

		/// <summary>
		/// Makes the panel active but non-interactive at once, before the cutscene's fade-out
		/// finishes, so it takes no clicks in between.
		/// </summary>
		private void preDisableCampaignPanel()
		{
			campaignControlsPanel.SetActive(true);
			campaignControlsCanvasGroup.interactable = false;
			campaignControlsCanvasGroup.blocksRaycasts = false;
		}

		/// <summary>
		/// Activates the panel and sets interactivity first, then yields the fader's steps so
		/// callers can wait for the fade; fading in also fades out the header labels.
		/// </summary>
		private IEnumerator setShowCampaignPanelEnumerator(bool show, float duration)
		{
			campaignControlsPanel.SetActive(true);
			campaignControlsCanvasGroup.interactable = show;
			campaignControlsCanvasGroup.blocksRaycasts = show;
			IEnumerator fade;
			if (show)
			{
				fade = campaignControlsPanelFader.FadeInEnumerator(duration);
				headerLabels.FadeOut(duration);
			}
			else
			{
				fade = campaignControlsPanelFader.FadeOutEnumerator(duration);
			}
			while (fade.MoveNext())
			{
				yield return fade.Current;
			}
		}

		private IEnumerator OnApplicationFocus(bool focusStatus)
		{
			yield return null;
		}

		/// <summary>
		/// Loads the chapter transcript named by the selected scenario's card image and plays its
		/// pre-game part; with no transcript it logs an error and ends before touching the panel.
		/// </summary>
		private IEnumerator playCutscene(bool isReplay = false)
		{
			string image = campaign.Selected.GetOne<CardImageData>().Image;
			Transcript script = Chapter.LoadFromResources(image).PreGame;
			if (script == null)
			{
				Debug.LogError("Transcript for " + image + " is null!");
				yield break;
			}
			preDisableCampaignPanel();
			if (isReplay)
			{
				// On replay the running movie loader is closed and awaited before the cutscene
				// starts.
				yield return movieLoader.CloseAndWait();
			}
			campaign.SignalMissionCutsceneViewed(campaign.Selected);
			playMovie = new PlayMovieRenderer(campaign.Selected.GetOne<CardImageData>().Image, script, false, false);
			IEnumerator coroutine = setShowCampaignPanelEnumerator(false, 0.4f).Then(framePlayer.Transition(true)).Then(playMovie)
				.Then(framePlayer.Transition(false))
				.Then(showPlayUI());
			// Wrapped as an interruptable command so SignalClosing can cut the chain; ambient
			// audio and story music are set only after it finishes.
			cutsceneCommand = coroutine.AsCommand().WithInterrupt();
			while (cutsceneCommand.MoveNext())
			{
				yield return cutsceneCommand.Current;
			}
			setAmbient(campaign.AbsoluteChapterIndex(campaign.Selected));
			backgroundAudio.PlayTrack("Music", "Story");
		}

		/// <summary>
		/// Root is always activated and must carry a Button, CanvasGroup and FadableCanvasGroup.
		/// Without fade, interactivity, raycasts and alpha switch at once; with fade, showing fades
		/// in over 0.4 seconds and hiding turns input off before fading out.
		/// </summary>
		private void ToggleButtonActive(GameObject root, bool value, bool fade)
		{
			root.SetActive(true);
			Button button = root.GetComponent<Button>();
			CanvasGroup cg = root.GetComponent<CanvasGroup>();
			FadableCanvasGroup fader = root.GetComponent<FadableCanvasGroup>();
			if (!fade)
			{
				button.interactable = value;
				cg.interactable = value;
				cg.blocksRaycasts = value;
				root.GetComponent<FadableCanvasGroup>().Alpha = ((!value) ? 0 : 1);
			}
			else if (value)
			{
				StartCoroutine(fadeIn(fader, 0.4f, button, cg));
			}
			else
			{
				button.interactable = false;
				cg.interactable = false;
				cg.blocksRaycasts = false;
				fader.FadeOut(0.4f);
			}
		}

		private IEnumerator fadeIn(FadableCanvasGroup fadeGroup, float duration, Button button, CanvasGroup canvasGroup)
		{
			button.interactable = true;
			canvasGroup.interactable = true;
			// Raycasts stay off during the fade and are enabled only when it ends, so a
			// half-visible button cannot be hit.
			canvasGroup.blocksRaycasts = false;
			IEnumerator fade = fadeGroup.FadeInEnumerator(duration);
			while (fade.MoveNext())
			{
				yield return fade.Current;
			}
			canvasGroup.blocksRaycasts = true;
		}

		public void Event_ShowSkipButton()
		{
			if (playMovie != null)
			{
				playMovie.DisplaySkipButton();
			}
		}

		public void SkipButtonPressed()
		{
			if (playMovie != null)
			{
				playMovie.Skip();
			}
		}

		public void ReplayButtonPressed()
		{
			// Ignored while the replay button's alpha is below 1, as during either fade, so a
			// replay cannot start while one is already beginning.
			if (!(replayButton.GetComponent<CanvasGroup>().alpha < 1f))
			{
				ToggleButtonActive(replayButton, false, true);
				transcriptRenderer.Clear();
				this.StartCoroutine(playCutscene(true));
			}
		}

		private IEnumerator showPlayUI()
		{
			setShowCampaignPanel(true, 0.4f);
			ToggleButtonActive(replayButton, true, true);
			playButton.gameObject.SetActive(true);
			playButton.enabled = true;
			playButton.interactable = true;
			// When the scene should open into deck select, the auto-selected deck is read before
			// campaign.Clear is called, then deck select opens for the selected scenario with it.
			if (campaign.GetOpenToDeckSelect())
			{
				DeckID autoSelectedDeck = campaign.GetAutoSelectedDeck();
				campaign.Clear();
				yield return CommandUtil.Execute(new ShowStoryDeckSelect(campaign.Selected, true, autoSelectedDeck));
			}
		}

		private void playClicked()
		{
			if (!busy)
			{
				this.StartCoroutine(openDeckSelect());
			}
		}

		public void StopMograph()
		{
			if (playMovie != null)
			{
				playMovie.Skip();
			}
		}

		private void setAmbient(int chapterNumber)
		{
			// Indexes below 1 fall back to the act-view track on the same channel.
			if (chapterNumber < 1)
			{
				backgroundAudio.PlayTrack(ambientChannel, actViewAmbient);
				return;
			}
			// The index is padded to two digits: chapter 3 gives "Story/c01/ch03" with the default
			// format.
			string ambient = string.Format(chapterAmbientFormat, chapterNumber);
			backgroundAudio.PlayTrack(ambientChannel, ambient);
		}

		private IEnumerator openDeckSelect()
		{
			busy = true;
			ShowStoryDeckSelect cmd = new ShowStoryDeckSelect(campaign.Selected, false, null);
			// Executes deck select and polls Completed each frame; only a cancel clears busy and
			// lets the play button work again.
			CommandUtil.Execute(cmd);
			while (!cmd.Completed)
			{
				yield return null;
			}
			if (cmd.Canceled)
			{
				busy = false;
				yield break;
			}
			// A scenario already completed is flagged as a preserved replay; only a first play
			// sends the analytics event with its campaign, act and chapter indexes.
			bool alreadyCompleted = campaign.Selected.Completed;
			campaign.PreserveSelectedScenario = alreadyCompleted;
			campaign.ReplayingCompletedChapter = alreadyCompleted;
			if (!alreadyCompleted)
			{
				// Analytics failures are logged and do not stop the coroutine.
				try
				{
					Dictionary<string, string> customParameters = new Dictionary<string, string>();
					customParameters.Add("af_param_1", campaign.CampaignIndexForScenario(campaign.Selected).ToString());
					customParameters.Add("af_param_2", campaign.ActIndexForScenario(campaign.Selected).ToString());
					customParameters.Add("af_param_3", campaign.ChapterIndexForScenario(campaign.Selected).ToString());
					AppsFlyer.trackRichEvent("solnerex_campaign_game_start", customParameters);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
		}
	}
}
