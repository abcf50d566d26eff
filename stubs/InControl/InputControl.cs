// Stand-in for the InControl plug-in's InputControl: one control's state this frame.
namespace InControl
{
    public class InputControl
    {
        public InputControl(InputControlType target)
        {
            Target = target;
        }

        public InputControlType Target { get; private set; }

        public float Value { get; set; }

        public bool IsPressed { get; set; }

        public bool WasPressed { get; set; }

        public bool WasReleased { get; set; }
    }
}
