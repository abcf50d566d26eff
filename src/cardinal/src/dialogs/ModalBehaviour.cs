/*
 * Three ways a modal can behave: Dialog, Alert and PushyAlert.
 */
namespace cardinal.src.dialogs
{
	public enum ModalBehaviour
	{
		Dialog,
		Alert,
		PushyAlert
	}
}
