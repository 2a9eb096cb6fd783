/*
 * Maps the DgDeviceAudit entity onto the view public.view_sd_dg_devices_audit, binding its key,
 * its links to device, DG device and user, and its action and timestamp fields to snake_case
 * columns.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DgDeviceAuditConfiguration
        : EntityTypeConfiguration<DgDeviceAudit>
    {
        public DgDeviceAuditConfiguration()
        {
            ToTable("public.view_sd_dg_devices_audit");

            HasKey(d => d.Id);
            Property(d => d.Id)
                .HasColumnName("id");

            // Device and DgDevice are required and User is optional. Each foreign key exists only
            // as the named column, not as an entity property, and WithMany() leaves no collection
            // on the other side.
            HasRequired(d => d.Device).WithMany().Map(m => m.MapKey("device_id"));
            HasRequired(d => d.DgDevice).WithMany().Map(m => m.MapKey("dg_device_id"));
            HasOptional(d => d.User).WithMany().Map(m => m.MapKey("user_id"));

            Property(d => d.Action)
                .HasColumnName("action");

            // The timestamp is read three ways, from the separate datetime, date and time columns.
            Property(d => d.DateTime)
                .HasColumnName("datetime");

            Property(d => d.Date)
                .HasColumnName("date");

            Property(d => d.Time)
                .HasColumnName("time");

            Property(d => d.UserOriginated).HasColumnName("user_originated");
        }
    }
}
