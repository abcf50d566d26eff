/*
 * Turns failed archetype write errors into ErrorLog entries on the shared ErrorQueue, choosing a
 * localization key by error code; successful results are ignored.
 */
using solnerex.core.errorInfo;
using solnerex.core;

namespace cardinal.src.errorHandling {
	public class ArchetypeErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;

		public ArchetypeErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		void IHandleErrorInfo.Handle(ErrorInfo error)
		{
			if (error.Failed) {
				string key;

				// Two codes get specific keys, and every other failure code uses the unspecific
				// key.
				switch (error.Code) {
					case 2600010: 
						key = "archetypes.writeError.permissions";
						break;
					case 2600020: 
						key = "archetypes.writeError.filePath";	
						break;
					default:
						key = "archetypes.writeError.unspecific";
						break;
				}

				queue.Enqueue(new ErrorLog(key, error));
			}
		}
	}
}
