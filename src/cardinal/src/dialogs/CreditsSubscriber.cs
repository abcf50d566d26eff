/*
 * Starts the credits scroll on the sibling CreditsRenderer with the dialog message text each time
 * the subscribed model changes.
 */
using solnerex.core;

namespace cardinal.src.dialogs
{
	[UnityEngine.RequireComponent(typeof(CreditsRenderer))]
	public class CreditsSubscriber : Subscriber<DialogMessageData>
	{
		protected override void modelChanged()
		{
			base.modelChanged();
			this.GetComponentOrThrow<CreditsRenderer>().ShowCredits((string)model.Text);
		}
	}
}
