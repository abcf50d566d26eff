/*
 * Callback contract for objects that are told when a modal is clicked.
 */
namespace cardinal.dialogs
{
	public interface IModalClickHandler
	{
		void ModalClicked();
	}
}
