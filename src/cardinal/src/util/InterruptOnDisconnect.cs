/*
 * Wraps a coroutine as a command that stops it when the session disconnects. On execution it
 * subscribes to the Disconnected event and runs the wrapped steps. It unsubscribes on normal
 * completion, on disconnect or on an outside interrupt. The extension method offers the same
 * wrapping for any IEnumerator.
 */
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;

namespace cardinal.src.util {

	public class InterruptOnDisconnect : Command, IReceivesInterrupt {
		readonly InterruptableCommand interruptable;
		SessionProvider sessionProvider;

		public InterruptOnDisconnect(IEnumerator execution) {
			// An enumerator that is already interruptable is reused rather than wrapped again.
			this.interruptable = execution as InterruptableCommand ?? execution.WithInterrupt();
		}

		protected override IEnumerator execute() {
			sessionProvider = Finder.FindOrThrow<SessionProvider>();
			sessionProvider.AddListener<SessionProvider.Disconnected>(interrupt);

			using(this.interruptable as IEnumerator as System.IDisposable) {
				while(interruptable.MoveNext()) {
					yield return interruptable.Current;
				}

				removeListener();
			}
		}

		private void removeListener() {
			sessionProvider.RemoveListener<SessionProvider.Disconnected>(interrupt);
		}

		private void interrupt() {
			if(Started) {
				interruptable.Interrupt();
				removeListener();
			}
		}

		void IReceivesInterrupt.Interrupted() {
			interrupt();
		}
	}

	public static class DecoratorExtentions {
		public static Command InterruptOnDisconnect(this IEnumerator execution) {
			return new InterruptOnDisconnect(execution);
		}
	}
}
