/*
 * Maps DeviceOnMap, a link row that places a device on a map.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DeviceOnMapConfiguration : EntityTypeConfiguration<DeviceOnMap>
    {
        public DeviceOnMapConfiguration()
        {
            ToTable("public.view_sd_devices_on_maps");

            // The key is the device and map pair, so the same device appears on a given map once.
            HasKey(d => new { d.DeviceId, d.MapId });
            Property(d => d.DeviceId).HasColumnName("device_id");
            Property(d => d.MapId).HasColumnName("map_id");
            // Here the foreign key is the visible DeviceId property, which is also part of the
            // key.
            HasRequired(d => d.Device).WithMany().HasForeignKey(d => d.DeviceId);
        }
    }
}
