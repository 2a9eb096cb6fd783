/*
 * Device antivirus rows in two shapes, both inheriting the device name, IP and info fields from
 * DeviceData. AntivirusData2 is the type that IDataGuardRemoteModule.GetAntyvirusTable returns. It
 * has no validation attributes and names its flag CloutProtection. AntivirusData carries
 * [Required] attributes and names the same flag CloudProtection.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    /// <summary>
    /// Every property here is optional to validation. The dates are nullable, so a missing scan or
    /// signature date stays null rather than DateTime.MinValue.
    /// </summary>
    public class AntivirusData2 : DeviceData
    {
        public string SignatureVersion { get; set; }

        public DateTime? LastScan { get; set; }

        public bool TamperProtection { get; set; }

        public bool RealTimeProtection { get; set; }

        public bool AutomaticSampleSub { get; set; }

        public string AvName { get; set; }

        public DateTime? SignatureDate { get; set; }

        public bool CloutProtection { get; set; }
    }

    /// <summary>
    /// [Required] on a non-nullable bool always passes DataAnnotations validation, because a bool
    /// is never null; only AvName is really enforced.
    /// </summary>
    public class AntivirusData : DeviceData
    {
        public string SignatureVersion { get; set; }

        public DateTime? LastScan { get; set; }

        [Required]
        public bool TamperProtection { get; set; }

        [Required]
        public bool RealTimeProtection { get; set; }

        [Required]
        public bool AutomaticSampleSub { get; set; }

        [Required]
        public string AvName { get; set; }

        public DateTime? SignatureDate { get; set; }

        [Required]
        public bool CloudProtection { get; set; }
    }
}
