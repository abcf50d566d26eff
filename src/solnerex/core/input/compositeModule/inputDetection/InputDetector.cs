using System.Linq;
using UnityEngine;

namespace solnerex.core.input.compositeModule.inputDetection
{
    /// <summary>
    /// Sits with the EventSystem and reads the controller's named buttons and axes for the input
    /// modules, their strategies and the game.
    /// </summary>
    public class InputDetector : MonoBehaviour
    {
        /// <summary>
        /// The buttons GetAnyButtonDown watches.
        /// </summary>
        [SerializeField]
        private string[] buttonNames = { "Submit", "Cancel" };

        public bool ButtonWasReleased(string buttonName)
        {
            return Input.GetButtonUp(buttonName);
        }

        public float GetAxisValue(string axisName)
        {
            return Input.GetAxis(axisName);
        }

        public bool GetAnyButtonDown()
        {
            return buttonNames.Any(Input.GetButtonDown);
        }
    }
}
