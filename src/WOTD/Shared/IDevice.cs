using WOTD.Shared.Mvvm.Models.Enums;

namespace Wotd.Shared
{
    /// <summary>
    /// The device facts sent to the server (as ints: deviceType, osType).
    /// </summary>
    public interface IDevice
    {
        DeviceType Type { get; }
        OsType OperatingSystem { get; }
    }

    /// <summary>
    /// Phone is 1 and Pad is 2, the same codes the installation info sends.
    /// </summary>
    public enum DeviceType
    {
        Phone = 1,
        Pad = 2
    }
}
