/*
 * Per-device firewall state for three profiles (domain, private, public), each with enabled,
 * inbound and outbound flags, making nine booleans.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    /// <summary>
    /// GetFirewallTable returns these rows. Their [Required] bools always validate, because a bool
    /// cannot be null.
    /// </summary>
    public class FirewallData : DeviceData
    {
        [Required]
        public bool DomainEnabled { get; set; }

        [Required]
        public bool DomainInbound { get; set; }

        [Required]
        public bool DomainOutbound { get; set; }

        [Required]
        public bool PrivateEnabled { get; set; }

        [Required]
        public bool PrivateInbound { get; set; }

        [Required]
        public bool PrivateOutbound { get; set; }

        [Required]
        public bool PublicEnabled { get; set; }

        [Required]
        public bool PublicInbound { get; set; }

        [Required]
        public bool PublicOutbound { get; set; }
    }
}
