/*
 * Maps ApplicationGroup onto a read view of application groups.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class ApplicationGroupConfiguration : EntityTypeConfiguration<ApplicationGroup>
    {
        public ApplicationGroupConfiguration()
        {
            ToTable("public.view_sd_application_groups");

            HasKey(d => d.Id);
            // Id takes the groupname column, so a group's name is its key and must be unique.
            Property(d => d.Id).HasColumnName("groupname");
        }
    }
}
