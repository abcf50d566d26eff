using UnityEngine;

namespace solnerex.core.ui.ugui
{
    public static class RectUtil
    {
        /// <summary>
        /// Shortened version of GetCanvasRect defined in solnerex.core.ui.moz.MozUtil.
        /// </summary>
        public static Rect GetCanvasRect(MonoBounds bounds, Canvas canvas)
        {
            // Both helpers pass straight through to MozUtil and add no behaviour of their own.
            return solnerex.core.ui.moz.MozUtil.GetCanvasRect(bounds, canvas);
        }

        /// <summary>
        /// Shortened version of ScreenRectToCanvasRect defined in solnerex.core.ui.moz.MozUtil.
        /// </summary>
        public static Rect ScreenRectToCanvasRect(ScreenRect screenRect, Canvas canvas)
        {
            return solnerex.core.ui.moz.MozUtil.ScreenRectToCanvasRect(screenRect, canvas);
        }
    }
}
