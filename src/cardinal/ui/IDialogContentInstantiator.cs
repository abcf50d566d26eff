/*
 * Receives notice that an instantiated dialog item was closed.
 */
namespace cardinal.ui
{
	public interface IDialogContentInstantiator
	{
		void ItemClosed();
	}
}
