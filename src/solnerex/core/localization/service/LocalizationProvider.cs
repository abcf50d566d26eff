/*
 * Fetches localization releases over the session and stores them in the locale repository. Request
 * marks the data as wanted. Once Start has found the repository and session, requestIfNeeded sends
 * a single GetAllLocalizationReleases with the current locale and the stored checksums, and the
 * loading flag blocks duplicate sends. The AllLocalizationReleases reply passes through each added
 * processor and is written to the repository, and the provider is then marked initialized with the
 * reply's version. A disconnect or Clear resets initialized and loading so that a later Request
 * fetches again. Errors go to a handler that can be replaced.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.localization.service.messages.incoming;
using solnerex.core.localization.service.messages.outgoing;
using solnerex.core.data.async;
using solnerex.core.errorInfo;
using solnerex.core.session;

namespace solnerex.core.localization.service
{
    public class LocalizationProvider : MonoBehaviour, IAsyncData
    {
        private bool started;
        private ILocaleRepository repository;
        private SessionProvider session;
        private bool initialized = false;
        private bool requested;
        private bool loading;
		private readonly List<ILocalizationProcessor> processors = new List<ILocalizationProcessor>();
		IHandleErrorInfo errorHandler = new ErrorLogger();
		
        public string Version { get; private set; }

		#region MonoBehaviour methods

		void Start()
        {
            repository = Finder.FindOrThrow<ILocaleRepository>();
			session = Finder.FindOrThrow<SessionProvider>();
            session.AddListener<AllLocalizationReleases>(onAllLocalizationReleased);
			session.AddListener<SessionProvider.Disconnected>(handle);
            started = true;
            // This covers a Request made before Start, when the repository and session were not
            // yet available.
            requestIfNeeded();
        }
		
		void OnDestroy()
		{
			if (session != null)
			{
				session.RemoveListener<AllLocalizationReleases>(onAllLocalizationReleased);
				session.RemoveListener<SessionProvider.Disconnected>(handle);
			}
		}
        #endregion
		
		#region SessionProvider.Disconnected handler
		void handle(SessionProvider.Disconnected evt)
		{
			// This does not call requestIfNeeded, so fetching again after a disconnect needs a new
			// Request.
			initialized = false;
			loading = false;
		}
		#endregion
		
		#region IAsyncData implementation
		public void Clear()
		{
			// Before Start the repository is unresolved, so Clear does nothing.
			if(started)
			{
				repository.Clear();
				initialized = false;
				loading = false;
			}
		}
		#endregion

		#region localization processors

		public void AddProcessor(ILocalizationProcessor processor) {
			processors.Add(processor);
		}
		#endregion

		#region error handling
		/// <summary>
		/// Sets the error handler; falls back to an error logger when null.
		/// </summary>
		/// <param name="errorHandler"></param>
		public void SetErrorHandler(IHandleErrorInfo errorHandler) {
			this.errorHandler = (errorHandler ?? new ErrorLogger());
		}
		#endregion

		private void onAllLocalizationReleased(AllLocalizationReleases msg)
        {
            if(started)
            {
                if (msg.Releases != null && msg.Releases.Count > 0)
                {
					// Processors run in the order they were added and change the releases before
					// Write, so the repository stores the processed text.
					foreach (var processor in processors) {
						processor.Process(msg.Releases);
					}
					ErrorInfo err;
                    repository.Write(msg.Releases, out err);
					errorHandler.Handle(err);
                }
                else
				{
					var checksums = repository.GetChecksums();
					// The missing-download error is reported only when the reply is empty and the
					// repository holds no checksums; a null checksum set is not reported.
					if (checksums != null && checksums.Count == 0)
						errorHandler.Handle(ErrorInfo.LOCALIZATION_NOT_DOWNLOADED);
				}
                // Initialized is set even when the reply was empty or the write reported an error.
                Version = msg.Version;
                initialized = true;
				loading = false;
            }
        }

        #region IAsyncData implementation

        /// <see cref="IAsyncData"/>
        public bool Initialized { get { return initialized; } }
        #endregion  

        #region Public
        public void Request()
        {
            requested = true;
            requestIfNeeded();
        }
        #endregion

        #region Private
        private void requestIfNeeded()
        {
            // Requested and started gate readiness, and the other two checks prevent refetching
            // once initialized and sending twice while a reply is pending.
            if (requested && started && !Initialized && !loading)
            { // Repositiory has been loaded and they've called for the initialization of this provider
                GetAllLocalizationReleases msg = new GetAllLocalizationReleases();
                msg.Locale = TextLocalization.CurrentLocale.ToString();
				ErrorInfo err;
				msg.KeyedChecksums = repository.GetChecksums(out err);
				errorHandler.Handle(err);
                loading = true;
                session.Write(msg);
            }
        }
        #endregion
    }
}
