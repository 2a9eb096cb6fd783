/*
 * Devices and generated alerts as Entity Framework sets; NVisionDevices is shared with
 * INVisionDevicesContext.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface INVisionEventsContext
    {
        DbSet<Device> NVisionDevices { get; set; }

        DbSet<AlertsGenerated> NVisionEvents { get; set; }
    }
}
