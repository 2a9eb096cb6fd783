/*
 * Maps BlockadeViolation rows from a view. Each row carries a required User, the date and time, a
 * registry type, the device name and IP address, and a details column.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class BlockadeViolationConfiguration : EntityTypeConfiguration<BlockadeViolation>
    {
        public BlockadeViolationConfiguration()
        {
            ToTable("public.view_sd_blockade_violations");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("id");
            HasRequired(d => d.User).WithMany().Map(m => m.MapKey("user_id"));
            // UserName is read straight from the view row beside the User link, so it can be used
            // without loading the joined user.
            Property(d => d.UserName).HasColumnName("user_name");

            Property(d => d.Date).HasColumnName("date");
            Property(d => d.Time).HasColumnName("time");
            Property(d => d.RegistryType).HasColumnName("registrytype");
            Property(d => d.DeviceName).HasColumnName("device_name");
            Property(d => d.DeviceIp).HasColumnName("device_ip");
            // Details reads the view's column named object.
            Property(d => d.Details).HasColumnName("object");
        }
    }
}
