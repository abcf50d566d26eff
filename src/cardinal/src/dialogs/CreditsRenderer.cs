/*
 * Scrolls credits text upward inside textParent and then fires onDone. The coroutine keeps only
 * the body element's contents, decodes HTML entities, and splits the text into lines on paragraph
 * and break tags, one chunk per frame. Each frame it moves the visible lines up, adds lines from a
 * pool or the prototype once the previous line has cleared the spacing gap, and retires lines that
 * scroll off the top. Null or empty text skips straight to onDone.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using cardinal.src.util;

namespace cardinal.src.dialogs
{
    public class CreditsRenderer : MonoBehaviour
    {
        [SerializeField]
        private RectTransform textParent;
        [SerializeField]
        private UnityEngine.UI.Text textPrototype;
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private float spacing = 100;
        [SerializeField]
        private int scrollPPS = 1000;
        [SerializeField]
        private float delayAfterDone = 0.5f;
        /// <summary>
        /// Group 1 captures everything between an opening body tag, with any attributes, and the
        /// last closing body tag. The (.|[\n\r])* form lets the match span newlines.
        /// </summary>
        private string bodyregex = "<body[^>]*>((.|[\\n\\r])*)<\\/body>";

        [SerializeField]
        private UnityEvent _onDone = new UnityEvent();
        public UnityEvent onDone { get { return _onDone; } }

        void Awake()
        {
            textPrototype.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns the coroutine so callers can yield on it; onDone also fires when it ends.
        /// </summary>
        public Coroutine ShowCredits(string text)
        {
            return StartCoroutine(showCredits(text));
        }

        int speed { get { return 1; } }

        void speedAdjust()
        {
        }

        IEnumerator showCredits(string text)
        {
            canvasGroup.alpha = 0;
            if (!string.IsNullOrEmpty(text))
            {
                Match bodyMatch = Regex.Match(text, bodyregex, RegexOptions.IgnoreCase);
                string body;
                if (bodyMatch.Success && bodyMatch.Groups.Count > 1)
                {
                    body = bodyMatch.Groups[1].Value;
                }
                else
                {
                    body = text;
                }
                body = HTMLUtil.Decode(body);
                string lowerCaseBody = body.ToLower();

                int startDecodeIndex = 0;
                // Roughly this many characters are split per frame instead of the whole body at
                // once.
                int decodeLength = 1000;
                List<string> lines = new List<string>();
                string[] delimiters = new[] { "<p>", "</p>", "<br>", "<P>", "</P>", "<BR>" };
                if (body.Length > 0)
                {
                    bool done = false;
                    canvasGroup.alpha = 1;
                    List<RectTransform> activeLines = new List<RectTransform>();
                    Stack<Text> pooledLines = new Stack<Text>();
                    int linesConsumed = 0;

                    while (!done)
                    {
                        yield return null;

                        if (startDecodeIndex < body.Length)
                        {
                            // A chunk ends at the first <p> at or after startDecodeIndex +
                            // decodeLength in the lower-cased copy, or at the end of the body.
                            // Example: a 2500-character body with <p> at 1020 and 2100 yields the
                            // chunks 0-1020, 1020-2100 and 2100-2500.
                            int endDecodeIndex = startDecodeIndex + decodeLength >= body.Length
                                ? body.Length
                                : lowerCaseBody.IndexOf("<p>", Mathf.Min(startDecodeIndex + decodeLength, body.Length - 1));
                            endDecodeIndex = endDecodeIndex < 0 ? body.Length : endDecodeIndex;
                            // Every piece between tags becomes one trimmed line. Adjacent tags
                            // such as </p><p> produce empty strings, which are kept as blank lines
                            // because StringSplitOptions.None is used.
                            lines.AddRange(body.Substring(startDecodeIndex, endDecodeIndex - startDecodeIndex).Split(delimiters, StringSplitOptions.None).Select(line => line.Trim()));
                            startDecodeIndex = endDecodeIndex;
                        }

                        speedAdjust();
                        foreach (RectTransform rt in activeLines)
                        {
                            float y = rt.anchoredPosition.y;
                            // At a scrollPPS of 1000 and 60 frames per second, a line rises about
                            // 16.7 pixels per frame.
                            y += Time.deltaTime * scrollPPS * speed;
                            rt.anchoredPosition = new Vector2(0, y);
                        }

                        bool creatingNewLines = true;
                        while (creatingNewLines)
                        {
                            if (linesConsumed == lines.Count)
                            {
                                creatingNewLines = false;
                            }
                            else
                            {
                                float y = float.NaN;
                                if (activeLines.Count == 0)
                                {
                                    y = -textParent.rect.height;
                                }
                                else
                                {
                                    RectTransform lastLine = activeLines[activeLines.Count - 1];

                                    // Example: with a parent height of 600, a line height of 40
                                    // and a spacing of 100, the threshold is 40 - 600 - 100 =
                                    // -660. The first line at -600 passes at once, so the second
                                    // goes to -740, and the third waits until the second rises
                                    // past -660.
                                    if (lastLine.anchoredPosition.y > (lastLine.rect.height - textParent.rect.height - spacing))
                                    {
                                        y = lastLine.anchoredPosition.y - lastLine.rect.height - spacing;
                                    }
                                }

                                if (float.IsNaN(y))
                                {
                                    creatingNewLines = false;
                                }
                                else
                                {
                                    Text lineText;
                                    if (pooledLines.Count > 0)
                                    {
                                        lineText = pooledLines.Pop();
                                    }
                                    else
                                    {
                                        lineText = GameObjectUtil.Instantiate(textPrototype, textParent);
                                    }
                                    lineText.text = lines[linesConsumed];
                                    RectTransform rt = lineText.GetComponent<RectTransform>();
                                    rt.anchoredPosition = new Vector2(0, y);
                                    activeLines.Add(rt);
                                    lineText.gameObject.SetActive(true);
                                    // Forces layout now so that rect.height fits the new text
                                    // before the next placement reads it.
                                    LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
                                    ++linesConsumed;
                                }
                            }
                        }

                        bool destroyingLines = true;
                        while (destroyingLines && !done)
                        {
                            if (activeLines.Count == 0)
                            {
                                destroyingLines = false;
                            }
                            else
                            {
                                RectTransform line = activeLines[0];
                                // Only the oldest line is checked; it is retired once its y
                                // reaches its own height.
                                if (line.anchoredPosition.y < line.rect.height)
                                {
                                    destroyingLines = false;
                                }
                                else
                                {
                                    activeLines.RemoveAt(0);

                                    // The object is pooled only while consumed plus pooled is
                                    // below the total, meaning some pending line can still reuse
                                    // it; otherwise it is destroyed.
                                    if (linesConsumed + pooledLines.Count < lines.Count)
                                    {
                                        line.gameObject.SetActive(false);
                                        pooledLines.Push(line.GetComponent<Text>());
                                    }
                                    else
                                    {
                                        Destroy(line.gameObject);
                                    }

                                    if (activeLines.Count == 0 && linesConsumed == lines.Count)
                                    {
                                        done = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Also reached when decoding left an empty body, so the pause happens with nothing
                // shown.
                if (delayAfterDone > 0)
                {
                    yield return new WaitForSeconds(delayAfterDone);
                }
            }
            onDone.Invoke();
        }
    }
}
