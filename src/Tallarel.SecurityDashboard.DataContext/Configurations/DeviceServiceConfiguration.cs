/*
 * Maps DeviceService onto a view of device services, keyed by service_id.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DeviceServiceConfiguration : EntityTypeConfiguration<DeviceService>
    {
        public DeviceServiceConfiguration()
        {
            ToTable("public.view_sd_devices_services");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("service_id");
            Property(d => d.Name).HasColumnName("service_name");
            // The owning device is joined through device_id, which no property exposes.
            HasRequired(d => d.Device).WithMany().Map(m => m.MapKey("device_id"));
        }
    }
}
