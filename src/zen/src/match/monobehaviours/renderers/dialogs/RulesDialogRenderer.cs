/*
 * Pauses time and blocks hints and card selection while the rules are shown; Cancel restores all
 * three and hides the dialog.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	internal class RulesDialogRenderer : DialogRenderer
	{
		public override IEnumerator Show()
		{
			Time.timeScale = 0f;
			Finder.FindOrThrow<ZenHinter>().disableHints = true;
			Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = true;
			// Waits for the base show sequence, run through the command util, before this sequence
			// ends.
			yield return CommandUtil.Execute(base.Show());
			yield break;
		}

		public void Cancel()
		{
			Time.timeScale = 1f;
			Finder.FindOrThrow<ZenHinter>().disableHints = false;
			Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = false;
			this.Hide();
		}

		[SerializeField]
		private Image image = null;
	}
}
