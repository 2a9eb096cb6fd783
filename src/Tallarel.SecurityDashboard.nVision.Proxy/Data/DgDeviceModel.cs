/*
 * Plain data shape for a DataGuard device row, with every property marked [Required].
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class DgDeviceModel
{
    [Required]
    public string DataGuardDisplayName { get; set; }

    [Required]
    public string DeviceName { get; set; }

    [Required]
    public int Id { get; set; }

    [Required]
    public EventImportance Importance { get; set; }

    [Required]
    public string IpAddress { get; set; }

    [Required]
    public string Type { get; set; }
}
