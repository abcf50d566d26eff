/*
 * Pauses game time, then runs the show sequence of the registration dialog, which is looked up at
 * call time.
 */
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
namespace zen.src.match.monobehaviours.renderers.dialogs
{
	public class RegisterButton : MonoBehaviour
	{
		public void OpenRegisterDialog()
		{
			Time.timeScale = 0f;
			CommandUtil.Execute(Finder.FindOrThrow<RegisterDialogRenderer>().Show());
		}
	}
}
