/*
 * Per-device BitLocker status and TPM version and flags, added to DeviceData fields;
 * GetBitLockerTable returns an array of these.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public class BitLockerData : DeviceData
    {
        [Required]
        public string BitLockerStatus { get; set; }

        [Required]
        public bool TpmActivated { get; set; }

        [Required]
        public string TpmVersion { get; set; }

        [Required]
        public bool TpmEnabled { get; set; }
    }
}
