/*
 * Command that waits up to five seconds for the legal document queue to initialize. It then shows
 * the unsigned documents in a panel or a dialog and, if the user accepts, signs each remaining one
 * for the device ID. A timeout or a rejection is recorded in status. When nothing is unsigned, no
 * UI is shown and status is not assigned. DocsSigned counts the signatures made in the current
 * run.
 */
using System.Collections;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.login.authentication
{
    class MultiSignLegalDocs : Command, IFailable
    {
	    ErrorInfo status;
		
		private readonly cardinal.src.login.LegalDocQueue documents;
		private readonly RectTransform panelRoot;
		private readonly IDialog prefab;
		private readonly string deviceID;

		private const float TIMEOUT_DURATION = 5f;

		public MultiSignLegalDocs(string deviceID, RectTransform panelRoot, IDialog prefab)
		{
			this.deviceID = deviceID;
			this.panelRoot = panelRoot;
			this.prefab = prefab;
			documents = Finder.FindOrThrow<cardinal.src.login.LegalDocQueue>();
		}

		public bool Success { get { return status.Succeeded; } }

		public int DocsSigned { get; private set; }

		public ErrorInfo Status()
		{
			return status;
		}

		protected override IEnumerator execute()
        {
			DocsSigned = 0;
			var startTime = Time.time;
			// Polled once per frame against Time.time.
			while(!documents.Initialized && Time.time < startTime + TIMEOUT_DURATION)
			{
				yield return null;
			}
			if(!documents.Initialized)
			{
				status = ErrorInfo.LEGAL_DOCS_TIMEOUT_ERROR;
			}
			else if(documents.HasUnsignedDoc)
			{
                DialogReturnData result = new DialogReturnData();
				var data = new DataComposition(
                                new cardinal.src.login.legaldocs.LegalDocsData(documents),
                                result);

                Command showDocs = null;
                // A panel root, when given, hosts the documents in place; without one they appear
                // as a dialog.
                if (panelRoot != null)
                {
                    showDocs = new ShowPanel(panelRoot, prefab, data);
                }
                else
                {
                    showDocs = new cardinal.src.ui.commands.ShowDialog(prefab, data);
                }

                // The inner command's steps are yielded from this coroutine, so result is filled
                // in before the button check below.
                foreach (var step in showDocs)
                {
                    yield return step;
                }

                // Any button other than the positive one counts as a rejection, and no document is
                // signed.
                if (result.ClickedButtonIndex != (int)DialogReturnType.POSITIVE)
                {
                    status = ErrorInfo.USER_REJECTED_DOC_ERROR;
                    yield break;
                }

                // Keeps signing until HasUnsignedDoc reports false, counting one per GetNextDoc.
                while (documents.HasUnsignedDoc) 
				{
					DocsSigned++;
					documents.Sign(documents.GetNextDoc(), deviceID);
				}
			}
        }

        /// <summary>
        /// Explicit interface member that exposes the base command's Completed flag through
        /// IFailable.
        /// </summary>
        bool IFailable.Completed { get { return base.Completed; } } 
    }
}
