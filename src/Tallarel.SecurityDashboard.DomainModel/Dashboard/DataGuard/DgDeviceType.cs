using System;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary>
    /// Represents devices types.
    /// </summary>
    [Flags]
    public enum DgDeviceType
    {
        /// <summary> Hard disk </summary>
        HardDisk = 1,
        /// <summary> USB storage </summary>
        UsbStorage = 2,
        /// <summary> Storage </summary>
        Storage = 3,
        /// <summary> Virtual volume </summary>
        VirtualVolume = 4,
        /// <summary> Floppy disk </summary>
        Floppy = 5,
        /// <summary> Optical drive </summary>
        OpticalDrive = 6,
        /// <summary> Secure digital card </summary>
        SecureDigital = 7,
        /// <summary> Other </summary>
        Other = 8,
    }
}
