// Stand-in for the game engine's BatteryStatus: the state of the device's battery.
namespace UnityEngine
{
    public enum BatteryStatus
    {
        Unknown,
        Charging,
        Discharging,
        NotCharging,
        Full
    }
}
