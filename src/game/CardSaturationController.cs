/*
 * Holds the desaturation flag that CardSaturationRenderer components on this object or its
 * descendants read each frame.
 */
namespace game
{
    using UnityEngine;

    public class CardSaturationController : MonoBehaviour
    {
        public bool Desaturated;
    }
}
