using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.legaldocs
{
    /// <summary>
    /// Shows a long document as a column of text segments, a clone of the prototype for each run of
    /// linesPerSegment lines, since one text element cannot hold a whole document. One segment is
    /// made a frame.
    /// </summary>
    public class SegmentedDocumentRenderer : MonoBehaviour
    {
        [SerializeField]
        Text segmentPrototype;

        [SerializeField]
        int linesPerSegment = 50;

        private readonly List<Text> segments = new List<Text>();

        void Awake()
        {
            // The prototype stays hidden; only its clones are shown.
            segmentPrototype.gameObject.SetActive(false);
        }

        public void Clear()
        {
            foreach (var segment in segments)
            {
                Destroy(segment.gameObject);
            }
            segments.Clear();
        }

        public IEnumerator Initialize(List<string> lines)
        {
            Clear();
            for (int first = 0; first < lines.Count; first += linesPerSegment)
            {
                var segment = Instantiate(segmentPrototype, segmentPrototype.transform.parent);
                segment.text = string.Join("\n", lines.GetRange(first, Mathf.Min(linesPerSegment, lines.Count - first)));
                segment.gameObject.SetActive(true);
                segments.Add(segment);
                yield return null;
            }
        }
    }
}
