using System;
using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// The area of a list that is on screen; OnVisibleAreaChanged is raised whenever Area changes.
    /// </summary>
    public class VisibleArea : MonoBehaviour
    {
        private Bounds area;

        public event Action OnVisibleAreaChanged;

        public Bounds Area
        {
            get { return area; }
            set
            {
                if (area == value)
                    return;
                area = value;
                if (OnVisibleAreaChanged != null)
                    OnVisibleAreaChanged();
            }
        }
    }
}
