/*
 * Drives the chapter-select modal. It fades in from transparent and keeps the close button
 * disabled until the group is fully opaque. Picking a movie scenario resolves the movie and then
 * changes to the campaign scene. Picking any other scenario stores it on the campaign provider
 * with two flags set, then changes scene. Close fades the modal out and deactivates it, but only
 * when the post-intro preference is off, no load has started and a scenario is selected.
 */
using System.Collections;
using cardinal.preferences;
using cardinal.src.campaign.cinemas.commands;
using cardinal.src.campaign.data;
using cardinal.src.rewards.rendering.stingers;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.progression;
using solnerex.core.settings.serverSettings;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign
{
    internal class ChapterSelect : MonoBehaviour
    {
        [SerializeField]
        private Button closeModal;
        private bool loading = false;

        private void Start()
        {
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            // Alpha is forced to 0 first, so the fade starts from fully transparent while the
            // coroutine waits for it to reach 1.
            canvasGroup.alpha = 0f;
            CanvasGroupFader fader = GetComponent<CanvasGroupFader>();
            fader.FadeTo(1f);
            StartCoroutine(enableModalAfterFadeIn(canvasGroup));
        }

        private IEnumerator enableModalAfterFadeIn(CanvasGroup fader)
        {
            closeModal.interactable = false;
            // Polls once per frame until the group's alpha reaches 1.
            while (fader.alpha < 1.0F)
            {
                yield return null;
            }
            closeModal.interactable = true;
        }

        public void LoadScenario(ScenarioComponent scenario)
        {
            // Set before either branch runs, so a Close call after a pick returns without fading.
            loading = true;
            if (scenario.GetOne<ScenarioTypeData>().IsMovieScene())
            {
                CommandUtil.Execute(new ResolveScenarioMovie(scenario)
                    .Then(new ChangeScene(SceneName.Campaign)));
            }
            else
            {
                CampaignProvider provider = Finder.FindOrThrow<CampaignProvider>();
                provider.Selected = scenario;
                // These are set before ChangeScene runs, so the provider already carries the
                // selection and both flags when the campaign scene loads.
                provider.PreserveSelectedScenario = true;
                provider.HideChapterSelect = true;
                CommandUtil.Execute(new ChangeScene(SceneName.Campaign));
            }
        }

        public void Close()
        {
            StartCoroutine(close());
        }

        private IEnumerator close()
        {
            // With the preference on, Close does nothing and the modal stays as it is.
            if (!Prefs.ShowChapterSelectPostIntroMovie)
            {
                CampaignProvider provider = Finder.FindOrThrow<CampaignProvider>();
                if (loading || provider.Selected == null)
                {
                    yield break;
                }
                CanvasGroupFader fader = GetComponent<CanvasGroupFader>();
                yield return fader.FadeTo(0f);
                gameObject.SetActive(false);
            }
        }
    }
}
