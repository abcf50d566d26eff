using UnityEngine;

namespace cardinal.src.login.legaldocs
{
    /// <summary>
    /// Where one row of a virtualized list sits (its local position is its centre) and how tall it
    /// is at least, kept so the row can be placed again after its view was recycled.
    /// </summary>
    public class TextRectInfo
    {
        public readonly Vector3 localPosition;
        public readonly float minHeight;

        public TextRectInfo(Vector3 localPosition, float minHeight)
        {
            this.localPosition = localPosition;
            this.minHeight = minHeight;
        }
    }
}
