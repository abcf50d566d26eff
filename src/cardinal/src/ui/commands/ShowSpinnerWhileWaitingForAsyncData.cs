/*
 * Command that, when any given async data is uninitialized, shows a spinner, calls Request on each
 * uninitialized datum, waits until every datum reports Initialized, and then closes the spinner
 * and waits for it to finish. If no data is given or all of it is already initialized, it does
 * nothing.
 */
using System.Collections;
using System.Linq;
using solnerex.core.commands;
using solnerex.core.data.async;

namespace cardinal.src.ui.commands
{
	public class ShowSpinnerWhileWaitingForAsyncData : Command
	{
		readonly IAsyncData[] data;

		public ShowSpinnerWhileWaitingForAsyncData(params IAsyncData[] data)
		{
			this.data = data;
		}

		static bool isInitialized(IAsyncData datum)
		{
			return datum.Initialized;
		}

		protected override IEnumerator execute()
		{
			if (!this.data.All(isInitialized))
			{
				var spinner = new ShowSpinner();
				CommandUtil.Execute(spinner);
				foreach (var datum in data)
				{
					if (!datum.Initialized)
					{
						datum.Request();
					}
				}

				foreach (var datum in data)
				{
					while (!datum.Initialized)
					{
						yield return null;
					}
				}

				yield return spinner.CloseAndWait();
			}
		}
	}
}
