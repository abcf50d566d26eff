/*
 * Accepts a press only when the UI element it hit lists this component's transform, preferring the
 * release over the press-down.
 */
using System.Linq;

namespace solnerex.core.input
{
    class FilterPressWithinHierarchy : PressFilter
    {
        public FilterPressWithinHierarchy()
        {
        }

        public override bool Matches(Press item)
        {
            var press = item.Up ?? item.Down;
            var uiHit = press.Hit;

            return uiHit != null && uiHit.Value.Transforms.Contains(transform);
        }
    }
}
