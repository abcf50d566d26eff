// Stand-in for the InControl plug-in's InputDevice: a controller and its controls.
using System.Collections.Generic;

namespace InControl
{
    public class InputDevice
    {
        private readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        /// <summary>
        /// The device's control of that type, made at rest the first time it is asked for.
        /// </summary>
        public InputControl GetControl(InputControlType type)
        {
            InputControl control;
            if (!controls.TryGetValue(type, out control))
            {
                control = new InputControl(type);
                controls[type] = control;
            }
            return control;
        }
    }
}
