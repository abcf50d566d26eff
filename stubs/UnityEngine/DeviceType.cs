// Stand-in for the game engine's DeviceType: the kind of device the program runs on.
namespace UnityEngine
{
    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }
}
