/*
 * Queues each failed wallet error on the shared ErrorQueue under a single commerce initialization
 * key, and ignores successes.
 */
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.errorHandling {
	class WalletErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;

		public WalletErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		void IHandleErrorInfo.Handle(ErrorInfo error) {
			if (error.Failed) {
				queue.Enqueue(new ErrorLog("commerce.error.initialization.unspecific", error));
			}
		}
	}	
}
