/*
 * Declares Id as the key of the Widget entity and leaves the rest to Entity Framework conventions.
 */
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class WidgetConfiguration : EntityTypeConfiguration<DomainModel.Dashboard.Widget>
    {
        public WidgetConfiguration()
        {
            HasKey(w => w.Id);
        }
    }
}
