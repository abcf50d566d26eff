/*
 * In-match options dialog that pauses play while open. Show sets the time scale to 0 and turns on
 * the hint and selection disable flags before the base show, and Cancel undoes all three before
 * hiding. Buttons lead to resigning, sound options or the challenge dialog command.
 * GameChallengeDialogRenderer.Close restores the same three settings.
 */
using System.Collections;
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using zen.src.menus;
using zen.src.preferences;
using zen.src.match.commands;

namespace zen.src.match.monobehaviours.renderers.dialogs
{
    public class OptionsPlaymatRenderer : DialogRenderer
    {
        public void Resign()
        {
            this.Goto<ResignDialogRenderer>();
        }

        public void ShowChallenges()
        {
            CommandUtil.Execute(new ShowAndUpdateChallengeDialog(false));
        }

        public void OpenSoundOptions()
        {
            this.Goto<SoundOptionsRenderer>();
        }

        public override IEnumerator Show()
        {
            Time.timeScale = 0;
            Finder.FindOrThrow<ZenHinter>().disableHints = true;
            Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = true;
            yield return CommandUtil.Execute(base.Show());
        }

        public override void Hide()
        {
            base.Hide();
        }

        public void Cancel()
        {
            Time.timeScale = 1;
            Finder.FindOrThrow<ZenHinter>().disableHints = false;
            Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = false;
            // Hide leaves the time scale and both flags as they are, so Cancel resets them first.
            Hide();
        }
    }
}
