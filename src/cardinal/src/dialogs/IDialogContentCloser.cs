/*
 * Supplies a coroutine that closes the dialog content.
 */
using System.Collections;

namespace cardinal.src.dialogs
{
	public interface IDialogContentCloser
	{
		IEnumerator CloseCoroutine();
	}
}
