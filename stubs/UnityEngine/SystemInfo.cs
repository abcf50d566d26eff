// Stand-in for the game engine's SystemInfo: facts about the machine the program runs on.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>A hex hash of the machine's and the user's names: the same on every run here.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        /// <summary>The machine's memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>The processor's clock in MHz, as the system reports it (/proc/cpuinfo); 0 when unknown.</summary>
        public static int processorFrequency
        {
            get
            {
                const string cpuinfo = "/proc/cpuinfo";
                if (File.Exists(cpuinfo))
                    foreach (var line in File.ReadLines(cpuinfo))
                        if (line.StartsWith("cpu MHz"))
                            return (int)double.Parse(line.Substring(line.IndexOf(':') + 1), CultureInfo.InvariantCulture);
                return 0;
            }
        }

        public static string deviceModel
        {
            get { return System.Environment.MachineName; }
        }

        /// <summary>The processor's name, as the system reports it (/proc/cpuinfo); its architecture when unknown.</summary>
        public static string processorType
        {
            get
            {
                const string cpuinfo = "/proc/cpuinfo";
                if (File.Exists(cpuinfo))
                    foreach (var line in File.ReadLines(cpuinfo))
                        if (line.StartsWith("model name"))
                            return line.Substring(line.IndexOf(':') + 1).Trim();
                return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        /// <summary>Nothing is drawn here, so there is no graphics device: no name and id 0.</summary>
        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static int graphicsDeviceID
        {
            get { return 0; }
        }
    

        /// <summary>The operating system's name and version, as the runtime reports it.</summary>
        public static string operatingSystem
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
        }

        /// <summary>This runs on a desktop machine.</summary>
        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        /// <summary>The battery's charge from 0 to 1, as the system reports it (/sys/class/power_supply); -1 without a battery.</summary>
        public static float batteryLevel
        {
            get
            {
                string battery = batteryFolder();
                return battery == null ? -1f : int.Parse(File.ReadAllText(Path.Combine(battery, "capacity")).Trim()) / 100f;
            }
        }

        /// <summary>The battery's state, as the system reports it (/sys/class/power_supply); Unknown without a battery.</summary>
        public static BatteryStatus batteryStatus
        {
            get
            {
                string battery = batteryFolder();
                if (battery == null)
                    return BatteryStatus.Unknown;
                switch (File.ReadAllText(Path.Combine(battery, "status")).Trim())
                {
                    case "Charging": return BatteryStatus.Charging;
                    case "Discharging": return BatteryStatus.Discharging;
                    case "Not charging": return BatteryStatus.NotCharging;
                    case "Full": return BatteryStatus.Full;
                    default: return BatteryStatus.Unknown;
                }
            }
        }

        private static string batteryFolder()
        {
            const string supplies = "/sys/class/power_supply";
            if (Directory.Exists(supplies))
                foreach (var folder in Directory.GetDirectories(supplies, "BAT*"))
                    if (File.Exists(Path.Combine(folder, "capacity")) && File.Exists(Path.Combine(folder, "status")))
                        return folder;
            return null;
        }
    }
}
