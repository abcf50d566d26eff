using System.Collections.Generic;
using solnerex.core.data.providers;

namespace solnerex.core.alerts
{
	/// <summary>
	/// The alerts waiting to be shown, first in first out; each change moves the version on.
	/// </summary>
	public class AlertQueue : DataProvider
	{
		private readonly Queue<Alert> queue = new Queue<Alert>();

		public int Count
		{
			get { return queue.Count; }
		}

		public void Enqueue(Alert alert)
		{
			queue.Enqueue(alert);
			markDirty();
		}

		public Alert Peek()
		{
			return queue.Peek();
		}

		public Alert Dequeue()
		{
			var alert = queue.Dequeue();
			markDirty();
			return alert;
		}
	}
}
