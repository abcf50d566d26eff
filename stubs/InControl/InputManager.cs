// Stand-in for the InControl plug-in's InputManager: no controller is attached, so the active
// device is one whose controls stay at rest.
namespace InControl
{
    public static class InputManager
    {
        private static InputDevice activeDevice = new InputDevice();

        public static InputDevice ActiveDevice
        {
            get { return activeDevice; }
        }
    }
}
