// Stand-in for the InControl plug-in's InputControlType: the named controls of a controller.
namespace InControl
{
    public enum InputControlType
    {
        None,
        Action1,
        Action2,
        Action3,
        Action4,
        RightStickX,
        RightStickY,
        RightStickButton
    }
}
