/*
 * Acknowledges a new-item model when its object is pressed or the pointer is over it. On each
 * dirty update, a down-event listener is attached while the model reports new and removed once it
 * does not. Hover is polled every update through the input manager found at start.
 */
using hydra.collection.data;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;

namespace cardinal.src.card
{
	public class ClearNewTag : VersionedSubscriber<NewItemData>
	{
		private solnerex.core.input.InputManager input;

		protected override void start()
		{
			base.start();
			input = InputManager.Find();
		}

		protected override void dirtyUpdate()
		{
			if (model.IsNew)
			{
				transform.AddListener<DownEvent>(handle);
			}
			else
			{
				transform.RemoveListener<DownEvent>(handle);
			}
		}

		private void handle(DownEvent evt)
		{
			acknowledge();
		}

		protected override void update()
		{
			base.update();
			if (input.IsMouseOver(transform))
			{
				acknowledge();
			}
		}

		/// <summary>
		/// Skips the call when no model has been assigned yet, since update polls hover regardless
		/// of the model.
		/// </summary>
		private void acknowledge()
		{
			if (model != null)
				model.Acknowledge();
		}
	}
}
