using System.Collections.Generic;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

/// <summary>
/// Maps each device type to the string codes it covers. Other collects several unrelated codes, so
/// the reverse lookup is many-to-one.
/// </summary>
internal static class DeviceTypeMappingHelper
{
    /// <summary>
    /// A public static mutable field. Any caller can change the shared dictionary for the whole
    /// process.
    /// </summary>
    public static Dictionary<DgDeviceType, string[]> DeviceTypeMapping = new()
    {
        { DgDeviceType.HardDisk, new[] { "hardDisk" } },
        { DgDeviceType.RemovableDrive, new[] { "usbStorage" } },
        { DgDeviceType.DataStorage, new[] { "storage" } },
        { DgDeviceType.VirtualDrive, new[] { "virtualVolume" } },
        { DgDeviceType.FloppyDrive, new[] { "floppy" } },
        { DgDeviceType.OpticalDrive, new[] { "opticalDrive" } },
        { DgDeviceType.MemoryCard, new[] { "secureDigital" } },
        {
            DgDeviceType.Other, new[]
            {
                "networkOrCommunication", "plugAndPlay", "port", "printer", "portableDevice"
            }
        }
    };
}
