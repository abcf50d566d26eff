/*
 * Unity property attribute that carries a rectangle, given by left, top, width and height, for a
 * curve field.
 */
using UnityEngine;
namespace solnerex.core.util
{
    public class LimitedCurve : PropertyAttribute
    {
        public Rect Rect;

        /// <summary>
        /// The default rectangle starts at the origin and has width and height of one.
        /// </summary>
        public LimitedCurve() : this(new Rect(0f, 0f, 1f, 1f))
        {
        }

        public LimitedCurve(float left, float top, float width, float height) : this(new Rect(left, top, width, height))
        {
        }

        private LimitedCurve(Rect rect)
        {
            Rect = rect;
        }
    }
}
