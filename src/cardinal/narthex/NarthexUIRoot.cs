using UnityEngine;

namespace cardinal.narthex
{
    /// <summary>
    /// Marks the login scene's UI root; the login commands show their panels under its rect.
    /// </summary>
    public class NarthexUIRoot : MonoBehaviour
    {
        public static explicit operator RectTransform(NarthexUIRoot root)
        {
            return (RectTransform)root.transform;
        }
    }
}
