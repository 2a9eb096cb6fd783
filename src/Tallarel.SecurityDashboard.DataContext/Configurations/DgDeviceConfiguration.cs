/*
 * Maps the DgDevice entity onto the view public.view_sd_dg_devices, giving each property its
 * column name.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DgDeviceConfiguration
        : EntityTypeConfiguration<DgDevice>
    {
        public DgDeviceConfiguration()
        {
            ToTable("public.view_sd_dg_devices");

            HasKey(d => d.Id);
            // The key column is dg_device_id, the same column the audit mappings use as their
            // DgDevice foreign key.
            Property(d => d.Id).HasColumnName("dg_device_id");
            Property(d => d.DisplayName)
                .HasColumnName("dg_device_name");
            Property(d => d.SerialNumber)
                .HasColumnName("serial_number");
            Property(d => d.Type)
                .HasColumnName("dg_device_type");
            // DeviceId is a plain scalar here, not a navigation as in the audit mappings.
            Property(d => d.DeviceId).HasColumnName("device_id");
            Property(d => d.IsTrustedDevice).HasColumnName("is_trusted_device");
        }
    }
}
