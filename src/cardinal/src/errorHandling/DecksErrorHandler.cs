/*
 * Enqueues every ErrorInfo it is handed, failed or not, under the one key decks.error on the
 * shared ErrorQueue.
 */
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.errorHandling {
	public class DecksErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;
		private const string DECKS_ERROR_KEY = "decks.error";

		public DecksErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		public void Handle(ErrorInfo error) {
			queue.Enqueue(new ErrorLog(DECKS_ERROR_KEY, error));
		}
	}
}
