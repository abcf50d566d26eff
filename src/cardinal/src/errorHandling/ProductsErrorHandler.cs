/*
 * Turns product error results into error logs on the queue given at construction.
 */
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.errorHandling {
	public class ProductsErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;

		public ProductsErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		/// <summary>
		/// All product failures share one generic initialization message.
		/// </summary>
		void IHandleErrorInfo.Handle(ErrorInfo error) {
			// Results that did not fail enqueue nothing; each failure adds one log with the
			// original error attached.
			if (error.Failed) {
				string key = "commerce.error.initialization.unspecific";
				queue.Enqueue(new ErrorLog(key, error));
			}
		}
	}
}
