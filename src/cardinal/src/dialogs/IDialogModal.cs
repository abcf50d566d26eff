/*
 * Internal modal overlay that is opened as a coroutine and closed directly, and exposes its button
 * and its active and animating flags.
 */
using System.Collections;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
	internal interface IDialogModal : IGameObject
	{
		bool Active { get; }
		bool Animating { get; }
		IEnumerator Open();
		void Close();
		Button Button { get; }
	}
}
