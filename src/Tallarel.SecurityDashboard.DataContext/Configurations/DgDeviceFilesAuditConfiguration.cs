/*
 * Maps DgDeviceFilesAudit onto the view public.view_sd_dg_files_audit. Key, relationships and time
 * columns are the same as in the device audit mapping, with an added is_dir flag.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class DgDeviceFilesAuditConfiguration
        : EntityTypeConfiguration<DgDeviceFilesAudit>
    {
        public DgDeviceFilesAuditConfiguration()
        {
            ToTable("public.view_sd_dg_files_audit");

            HasKey(d => d.Id);
            Property(d => d.Id)
                .HasColumnName("id");

            // The foreign keys stay as hidden columns with no entity properties. A missing device
            // or DG device breaks the required contract, while user_id may be null.
            HasRequired(d => d.Device).WithMany().Map(m => m.MapKey("device_id"));
            HasRequired(d => d.DgDevice).WithMany().Map(m => m.MapKey("dg_device_id"));
            HasOptional(d => d.User).WithMany().Map(m => m.MapKey("user_id"));

            Property(d => d.Action)
                .HasColumnName("action");

            Property(d => d.DateTime)
                .HasColumnName("datetime");

            Property(d => d.Date)
                .HasColumnName("date");

            Property(d => d.Time)
                .HasColumnName("time");

            // is_dir marks whether the audited file entry is a directory.
            Property(d => d.IsDir).HasColumnName("is_dir");
            Property(d => d.UserOriginated).HasColumnName("user_originated");
        }
    }
}
