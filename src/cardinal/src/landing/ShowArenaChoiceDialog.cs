/*
 * Arena choice dialog that offers Chaos and Conquest modes. The chosen entry's mode is applied to
 * the sibling AdventureLandingButton, which then loads its scene. setChoices builds the two
 * entries from prefabs and, while the chaos attract preference is still set, plays a sound once
 * and clears that preference.
 */
using System.Collections;
using cardinal.adventure;
using cardinal.landing;
using cardinal.preferences;
using cardinal.src.data;
using cardinal.src.landing;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.landing
{
    [RequireComponent(typeof(AdventureLandingButton))]
    public sealed class ShowArenaChoiceDialog : ShowChoiceDialog
    {
        /// <summary>
        /// Prefab names resolved through DialogSubItemLoader; the first pairs with Chaos and the
        /// second with Conquest.
        /// </summary>
        [SerializeField]
        private string chaosArenaSelection = "ChaosArena";
        [SerializeField]
        private string normalArenaSelection = "VersusArena";
        /// <summary>
        /// Sound name passed to PlaySFX while the chaos attract preference is still set.
        /// </summary>
        [SerializeField]
        private string firstTimeChaosSound = "sheogorath_laugh";

        protected override IEnumerator onSelectionMade(DataComponent selection)
        {
            // A selection of any other type is ignored, and the coroutine ends without loading.
            var selected = selection as ArenaPrefabDataComponent;
            if (selected != null)
            {
                AdventureLandingButton landingButton = GetComponent<AdventureLandingButton>();
                landingButton.Mode = selected.AdventureMode;
                Debug.Log("Selecting " + selected.AdventureMode);
                landingButton.LoadScene();
            }

            yield break;
        }

        protected override void setChoices()
        {
            var loader = DialogSubItemLoader.Find();
            PrefabDataComponent<SelectableListItem>[] selections = 
            {
                new ArenaPrefabDataComponent(loader.LoadPrefab(chaosArenaSelection), AdventureModes.Chaos),
                new ArenaPrefabDataComponent(loader.LoadPrefab(normalArenaSelection), AdventureModes.Conquest)
            };

            choices = new SelectOneFromList<PrefabDataComponent<SelectableListItem>>(selections);

            if (Prefs.ShowChaosArenaAttract)
            {
                // The preference is cleared before the sound plays, so later setups skip it.
                Prefs.ShowChaosArenaAttract.Set(false);
                CommandUtil.Execute(new PlaySFX(firstTimeChaosSound));
            }
        }
    }
}
