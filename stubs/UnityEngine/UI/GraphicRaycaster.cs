// Stand-in for the game engine's GraphicRaycaster: finds the UI Graphics a pointer is over; none here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
