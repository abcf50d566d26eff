/*
 * Shows an agreement as one text line per paragraph and keeps its confirm button disabled until
 * the reading conditions are met. A model change rebuilds the lines and starts waitForScrollArea,
 * which waits for the layout to settle. After that, ToggleChange and ScrollChanged re-run
 * updateButton whenever the toggle or scroll position changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login
{
    public class LicenseAgreementDialog : Subscriber<AgreementData>
    {
        [SerializeField]
        RectTransform body;

        [SerializeField]
        GameObject linePrefab;

        [SerializeField]
        Scrollbar scrollbar;

        [SerializeField]
        ScrollRect scrollarea;

        [SerializeField]
        Text optionalToggleLabel;

        /// <summary>
        /// The checkbox requirement applies only when a label is assigned.
        /// </summary>
        bool hasToggle { get { return optionalToggleLabel != null; } }

        readonly List<GameObject> lines = new List<GameObject>();

        bool initialized;
        bool scrolledToBottom;
        bool toggled;

        protected override void modelChanged()
        {
            base.modelChanged();
            if (hasToggle)
            {
                optionalToggleLabel.text = Model.CheckboxLabel;
            }

            var paraTokens = new string[] { "<p>", "</p>" };

            // Splits on both tags, so <p>a</p><p>b</p> gives a and b, with empty pieces dropped;
            // text outside the tags also becomes a paragraph.
            var paragraphs = Model.TextBody.Split(paraTokens, StringSplitOptions.RemoveEmptyEntries);

            foreach (var oldLine in lines)
            {
                Destroy(oldLine);
            }
            lines.Clear();

            foreach (var paragraph in paragraphs)
            {
                AddParagraph(paragraph);
            }

            // Reset so the button stays disabled until the new text has laid out.
            initialized = false;
            updateButton();
            StartCoroutine(waitForScrollArea(model));
        }

        /// <summary>
        /// Finishes once the content rect and scrollbar value stay the same over consecutive
        /// frames. The first frame always resets the count. The next stable frame forces the
        /// scrollbar to 1 and counts 1, and a second stable frame counts 2 and marks the dialog
        /// initialized. The loop also ends if a newer model replaces this one.
        /// </summary>
        IEnumerator waitForScrollArea(AgreementData model)
        {
            int consistant = 0;
            Rect? previousContentRect = null;
            float previousScrollValue = float.NaN;

            while(!initialized && this.model == model)
            {
                if(!previousContentRect.HasValue ||
                    previousContentRect.Value != scrollarea.content.rect ||
                    previousScrollValue != scrollbar.value)
                {
                    consistant = 0;
                }
                else
                {
                    // Value 1 is the end opposite the below-0.01 value that updateButton accepts
                    // as the bottom.
                    scrollbar.value = 1.0f;
                    scrollbar.size = 0.1f;

                    consistant += 1;
                }

                previousContentRect = scrollarea.content.rect;
                previousScrollValue = scrollbar.value;

                if (consistant > 1)
                {
                    initialized = true;
                    scrolledToBottom = false;
                    updateButton();
                }
                else
                {
                    yield return null;
                }
            }
        }

        bool canScroll()
        {
            var scrollAreaRect = scrollarea.content.rect;
            return scrollAreaRect.height > scrollarea.viewport.rect.height;
        }

        /// <summary>
        /// Checks conditions in order. The button is disabled if the text is not laid out or the
        /// toggle is unchecked, and enabled if no scrolling is needed or the bottom was already
        /// reached. Once the value drops below 0.01, scrolledToBottom latches, so scrolling back up
        /// keeps the button enabled.
        /// </summary>
        void updateButton()
        {
            if(!initialized)
            {
                model.ButtonEnabled = false;
            }
            else if(hasToggle && !toggled)
            {
                model.ButtonEnabled = false;
            }
            else if(!canScroll() || scrolledToBottom)
            {
                model.ButtonEnabled = true;
            }
            else if(scrollbar.value < 1e-2f)
            {
                model.ButtonEnabled = true;
                scrolledToBottom = true;
            }
            else
            {
                model.ButtonEnabled = false;
            }
        }

        public void ToggleChange(bool isOn)
        {
            toggled = isOn;
            updateButton();
        }

        public void ScrollChanged(Vector2 scrollPos)
        {
            updateButton();
        }

        /// <summary>
        /// Strips tags non-greedily, so &lt;b&gt;Hi&lt;/b&gt; becomes Hi, then adds one prefab line
        /// holding the text.
        /// </summary>
        void AddParagraph(string datum)
        {
            //strip html tags and entities
            datum = System.Text.RegularExpressions.Regex.Replace(datum, "<.*?>", string.Empty);
            // Entities are removed outright rather than turned into characters, so "&amp;" and
            // "&nbsp;" vanish. At most five characters may sit between & and ;.
            datum = System.Text.RegularExpressions.Regex.Replace(datum, "&.{0,5};", string.Empty);

            var line = GameObjectUtil.Instantiate(linePrefab, body);
            lines.Add(line);
            var text = line.GetComponent<Text>();
            text.text = datum;
        }
    }
}
