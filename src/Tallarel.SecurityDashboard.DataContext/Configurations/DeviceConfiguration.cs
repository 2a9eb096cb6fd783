/*
 * Maps Device onto a devices view, binding its properties to columns prefixed device_ plus a
 * created timestamp. It declares that a device owns collections of counters, map placements and
 * services.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DeviceConfiguration: EntityTypeConfiguration<Device>
    {
        public DeviceConfiguration()
        {
            ToTable("public.view_sd_devices");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("device_id");
            Property(d => d.DisplayName).HasColumnName("device_name");
            Property(d => d.IpAddress).HasColumnName("device_ip");
            Property(d => d.Type).HasColumnName("device_type");
            Property(d => d.Importance).HasColumnName("device_importance");
            // The creation time comes from the plain created column, the only one here without the
            // device_ prefix.
            Property(d => d.CreatedDateTime).HasColumnName("created");

            // Each of the three collections holds children whose Device is required, so no
            // counter, map entry or service exists without its device.
            HasMany(d => d.Counters).
                WithRequired(d => d.Device);

            HasMany(d => d.Maps).
                WithRequired(d => d.Device);

            HasMany(d => d.Services).
                WithRequired(d => d.Device);
        }
    }
}
