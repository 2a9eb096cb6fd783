/*
 * Maps DeviceCounter onto a view of device counters, keyed by counter_id.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DeviceCounterConfiguration : EntityTypeConfiguration<DeviceCounter>
    {
        public DeviceCounterConfiguration()
        {
            ToTable("public.view_sd_devices_counters");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("counter_id");
            Property(d => d.Name).HasColumnName("counter_name");
            // The owning device is reached through device_id, which has no property of its own on
            // DeviceCounter.
            HasRequired(d => d.Device).WithMany().Map(m => m.MapKey("device_id"));
        }
    }
}
