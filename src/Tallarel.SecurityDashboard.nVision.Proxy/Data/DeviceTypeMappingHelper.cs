/*
 * Maps each DataGuard device type to the string codes that represent it. Most types have one code
 * each, while Other gathers five codes, so a lookup for Other yields several values to match
 * against.
 */
using System.Collections.Generic;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

internal static class DeviceTypeMappingHelper
{
    public static Dictionary<DgDeviceType, string[]> DeviceTypeMapping = new()
    {
        { DgDeviceType.HardDisk, new[] { "hardDisk" } },
        { DgDeviceType.UsbStorage, new[] { "usbStorage" } },
        { DgDeviceType.Storage, new[] { "storage" } },
        { DgDeviceType.VirtualVolume, new[] { "virtualVolume" } },
        { DgDeviceType.Floppy, new[] { "floppy" } },
        { DgDeviceType.OpticalDrive, new[] { "opticalDrive" } },
        { DgDeviceType.SecureDigital, new[] { "secureDigital" } },
        {
            DgDeviceType.Other, new[]
            {
                "networkOrCommunication", "plugAndPlay", "port", "printer", "portableDevice"
            }
        }
    };
}
