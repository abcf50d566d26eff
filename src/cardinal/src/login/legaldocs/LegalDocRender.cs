/*
 * Displays the legal document selected in the model. When the selection changes, any load in
 * progress is stopped and a coroutine downloads the new document. On failure it shows the error
 * text. A .txt file is split into non-empty lines; other files are HTML-decoded, split, and
 * stripped of tags and short entities. The lines go to the segmented renderer, and the spinner is
 * hidden once the scroll area's layout stops changing. Disabling the component mid-load stops it
 * and clears the rendered content.
 */
using cardinal.src.data;
using cardinal.src.util;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using cardinal.login.messages.incoming;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.legaldocs
{
	public class LegalDocRender : Subscriber<LegalDocsData>
	{
		[SerializeField]
		SegmentedDocumentRenderer segmentor;

		[SerializeField]
		GameObject spinner;

		[SerializeField]
		ScrollRect scrollarea;

		[SerializeField]
		Scrollbar scrollbar;

		Coroutine loading;
		RequiredLegalDocument currentDoc;

		void Awake()
		{
			spinner.SetActive(false);
		}

		protected override void update()
		{
			// Reference comparison with the model's selection, so only a different document object
			// starts a new load.
			if (model != null && currentDoc != model.Selected)
			{
				currentDoc = model.Selected;

				if (loading != null)
				{
					StopCoroutine(loading);
					loading = null;
				}
				loading = StartCoroutine(load(currentDoc));
			}
		}

		protected override void onDisable()
		{
			if (loading != null)
			{
				StopCoroutine(loading);
				loading = null;
				segmentor.Clear();
				// Clearing currentDoc makes the next update after re-enabling see a change and
				// start the load again.
				currentDoc = null;
			}
			base.onDisable();
		}

		IEnumerator load(RequiredLegalDocument doc)
		{
			if (doc != null)
			{
				spinner.SetActive(true);
				segmentor.Clear();

				var doclines = new List<string>();
				WWW www = new WWW(doc.url);
				yield return www;

				// if it fails make a document containing the www.error and return
				if (!string.IsNullOrEmpty(www.error))
				{
					doclines.Add(www.error);
				}
				else if (Path.GetExtension(doc.url).Equals(".txt", System.StringComparison.OrdinalIgnoreCase))
				{
					int lastYield = 0;
					foreach (var line in split(www.text))
					{

						doclines.Add(line);
						// Yields a frame after every 101 lines added: the first yield is at a
						// count of 101 and the next at 202, so long files do not stall a single
						// frame.
						if (doclines.Count > lastYield + 100)
						{
							yield return null;
							lastYield = doclines.Count;
						}

					}
				}
				else
				{
					var text = www.text;
					text = HTMLUtil.Decode(text);
					// Empty entries are dropped before cleaning, so a line made only of markup
					// remains as an empty string.
					doclines.AddRange(HTMLUtil.SplitHTMLLines(text, System.StringSplitOptions.RemoveEmptyEntries).Select(v => clean(v)));
				}
				// The download object is disposed once its text or error has been read.
				www.Dispose();

				yield return segmentor.Initialize(doclines);

				var wait = waitForScrollArea();
				while (wait.MoveNext())
				{
					yield return wait.Current;
				}
				spinner.SetActive(false);
				// Cleared only when the load ends, so onDisable stops and clears only a load still
				// running.
				loading = null;
			}
		}

		IEnumerable<string> split(string text)
		{
			int startIndex = 0;
			// Walks the text from newline to newline and skips empty lines. For example, "a\n\nb"
			// yields "a" and "b". A carriage return before a newline stays on its line, and an
			// empty text yields nothing.
			for (int endIndex = 0; endIndex < text.Length; endIndex = startIndex)
			{
				endIndex = text.IndexOf('\n', startIndex);
				if (endIndex < 0) endIndex = text.Length;
				var len = endIndex - startIndex;
				if (len > 0) yield return text.Substring(startIndex, len);
				startIndex = endIndex + 1;
			}
		}

		IEnumerator waitForScrollArea()
		{
			bool initialized = false;
			int consistant = 0;
			Rect? previousContentRect = null;
			float previousScrollValue = float.NaN;
			while (!initialized)
			{
				// A pass counts as stable only when both the content rect and the scrollbar value
				// equal the previous pass. The first pass never does, so the wait ends on the
				// third pass at the earliest.
				if (previousContentRect == null || previousContentRect.Value != scrollarea.content.rect || previousScrollValue != scrollbar.value)
				{
					consistant = 0;
				}
				else
				{
					// On a stable pass the view is pinned to the top. Since previousScrollValue is
					// read after this, the forced value does not reset the count on the next pass.
					scrollbar.value = 1f;
					scrollbar.size = 0.1f;
					consistant++;
				}
				previousContentRect = scrollarea.content.rect;
				previousScrollValue = scrollbar.value;

				if (consistant > 1)
				{
					initialized = true;
				}
				else yield return null;
			}
			//need to force a dirty layout
			scrollarea.enabled = false;
			scrollarea.enabled = true;
		}

		static string clean(string value)
		{
			if (value == null)
			{
				value = string.Empty;
			}
			else
			{
				// Non-greedy match, so "<b>Terms</b>" becomes "Terms" rather than an empty string.
				value = Regex.Replace(value, "<.*?>", string.Empty);
				// Removes '&' plus up to five characters and ';', which covers entities such as
				// "&nbsp;".
				value = Regex.Replace(value, "&.{0,5};", string.Empty);
			}
			return value;
		}
	}
}
