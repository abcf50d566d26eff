/*
 * Plays an XP bar animation as a coroutine. It creates a fill toast and a renderer through the
 * ITriggeredInstantiator on this object. It shows the previous experience, then fills up to the
 * current experience, passing the renderer as the bar's event receiver. XPBarFillFinished turns
 * true only after Play's fill finishes or Interrupt hides the toast, and only once the toast stops
 * reporting that it is updating.
 */
using cardinal.src.profile;
using solnerex.core.commands;
using solnerex.core.util.instantiation;
using System.Collections;
using UnityEngine;

class XpProgressDisplay : MonoBehaviour {
	private XpBarToastProgressFill toast;
	private XpBarToast toastRenderer;
	private bool fillDone;

	public IEnumerator Play(ExperienceInfo previous, ExperienceInfo current) {
		fillDone = false;
		GameObjectUtil.GetMonoInterfaceOrThrow<ITriggeredInstantiator>(gameObject).Instantiate(out toast);
		GameObjectUtil.GetMonoInterfaceOrThrow<ITriggeredInstantiator>(gameObject).Instantiate(out toastRenderer);
		toastRenderer.Pop(previous);
		yield return CommandUtil.Execute(toast.Pop(previous));
		yield return CommandUtil.Execute(toast.UpdateBarForXP(current, toastRenderer));
		fillDone = true;
	}

	public void Interrupt() {
		if (toast != null) {
			fillDone = true;
			toast.Hide();
		}
	}

	public bool XPBarFillFinished {
		get {
			return toast != null && fillDone && !toast.UpdatingXpBar;
		}
	}
}
