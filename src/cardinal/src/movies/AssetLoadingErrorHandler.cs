using cardinal.src.errorHandling;
using solnerex.core;
using solnerex.core.errorInfo;

namespace cardinal.src.movies
{
	public class AssetLoadingErrorHandler : IHandleErrorInfo
	{
		private const string ASSET_LOADING_KEY = "streamingAssets.error";

		private readonly ErrorQueue errorQueue;

		public AssetLoadingErrorHandler(ErrorQueue errorQueue)
		{
			this.errorQueue = errorQueue;
		}

		public void Handle(ErrorInfo error)
		{
			errorQueue.Enqueue(new ErrorLog(ASSET_LOADING_KEY, error));
		}
	}
}
