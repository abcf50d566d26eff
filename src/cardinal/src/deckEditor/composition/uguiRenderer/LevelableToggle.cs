/*
 * Binds a UI Toggle to a LevelUpFilter's Activated flag. The toggle starts off and locked until
 * the first dirty update, which unlocks it and mirrors Activated. A user change that differs from
 * the model runs ToggleLevelUpFilter on the executor, and busy blocks more requests until that
 * command finishes.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    [RequireComponent(typeof(Toggle))]
    public class LevelableToggle : VersionedSubscriber<LevelUpFilter>
    {
        private Toggle toggle;
        private CommandExecutor executor;

        private void Awake()
        {
            toggle = gameObject.GetComponentOrThrow<Toggle>();
            toggle.onValueChanged.AddListener(onChange);
            toggle.isOn = false;
            toggle.interactable = false;
        }

        private void onChange(bool isOn)
        {
            // Matching values are skipped so the isOn write in dirtyUpdate does not echo back as a
            // request; changes made while busy are dropped.
            if (Model != null && isOn != Model.Activated && !busy)
            {
                StartCoroutine(requestToggleCoroutine());
            }
        }

        protected override void dirtyUpdate()
        {
            toggle.interactable = true;
            toggle.isOn = Model.Activated;
        }

        protected bool busy { get; private set; }

        private IEnumerator requestToggleCoroutine()
        {
            busy = true;
            if (executor == null)
            {
                executor = Finder.FindOrThrow<CommandExecutor>();
            }
            // Waits for the command to finish before clearing busy.
            yield return executor.Execute(new ToggleLevelUpFilter(Model));
            busy = false;
        }
    }
}
