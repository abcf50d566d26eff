/*
 * Resets Time.timeScale to 1 and hides the dialog when OK is pressed.
 */
using UnityEngine;
using zen.src.menus;

namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class ThanksForRegisteringDialogRenderer : DialogRenderer
	{
		public void Ok()
		{
			Time.timeScale = 1f;
			Hide();
		}
	}
}
