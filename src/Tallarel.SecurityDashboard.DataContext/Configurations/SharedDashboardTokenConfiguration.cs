/*
 * Gives SharedDashboardSession its key and a required Dashboard, with no back-collection. Table
 * and column names follow Entity Framework conventions.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class SharedDashboardTokenConfiguration : EntityTypeConfiguration<SharedDashboardSession>
    {
        public SharedDashboardTokenConfiguration()
        {
            HasKey(sharedDashboardToken => sharedDashboardToken.Id);
            HasRequired(sharedDashboardToken => sharedDashboardToken.Dashboard).WithMany();
        }
    }
}
