/*
 * Enqueues failed localization errors on the shared ErrorQueue under a key chosen by error code.
 */
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.errorHandling {
	public class LocalizationErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;

		public LocalizationErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		void IHandleErrorInfo.Handle(ErrorInfo error) {
			if (error.Failed) {
				queue.Enqueue(new ErrorLog(GetLogKey(error), error));
			}
		}

		/// <summary>
		/// Returns null for success, a specific key for two known codes, and the unspecific
		/// database key for any other failure.
		/// </summary>
		public static string GetLogKey(ErrorInfo error) {
			if (error.Succeeded) return null;
			switch (error.Code) {
				case 2700007:
					return "localization.dberror.nomem";
				case 2700200:
					return "localization.localeNotSupported";
			}
			return "localization.dberror.unspecific";
		}
	}
}
