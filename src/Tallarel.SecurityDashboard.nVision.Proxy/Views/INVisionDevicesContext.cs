/*
 * Four Entity Framework sets: device counters, devices, device services and device-to-map rows.
 * NVisionDevices matches INVisionEventsContext, so one context class can implement both
 * interfaces.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface INVisionDevicesContext
    {
        DbSet<DeviceCounter> NVisionDeviceCounters { get; set; }

        DbSet<Device> NVisionDevices { get; set; }

        DbSet<DeviceService> NVisionDeviceServices { get; set; }
        DbSet<DeviceOnMap> NVisionDevicesOnMaps { get; set; }
    }
}
