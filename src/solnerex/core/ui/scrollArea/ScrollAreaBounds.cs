/*
 * Reports the sibling ScrollArea's size as Bounds with the center left at zero, looking up the
 * ScrollArea on the first read and writing the current size into the stored Bounds on every read.
 */
using UnityEngine;

namespace solnerex.core.ui.scrollArea
{
    [RequireComponent(typeof(ScrollArea))]
    public class ScrollAreaBounds : MonoBounds
    {
        ScrollArea area;

        Bounds bounds = new Bounds();
        public override Bounds Bounds
        {
            get
            {
                if (this.area == null) 
                {
                    this.area = this.GetComponent<ScrollArea>();
                }

                this.bounds.size = this.area.Size;
                return this.bounds;
            }
        }
    }
}
