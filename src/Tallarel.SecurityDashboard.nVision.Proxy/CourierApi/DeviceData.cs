/*
 * Device identity fields shared by the firewall, BitLocker and both antivirus row types: name, IP
 * and info, stored as strings and marked Required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class DeviceData
    {
        [Required]
        public string DeviceName { get; set; }

        [Required]
        public string DeviceIp { get; set; }

        [Required]
        public string DeviceInfo { get; set; }
    }
}
