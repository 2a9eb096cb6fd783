/*
 * Entity Framework mapping that keys reports by their CheckSum value.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class ReportConfiguration : EntityTypeConfiguration<Report>
    {
        public ReportConfiguration()
        {
            // Two reports with the same CheckSum collide on insert as duplicate keys.
            this.HasKey(r => r.CheckSum);
        }
    }
}
