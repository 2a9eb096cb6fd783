/*
 * Entity Framework mapping that sets Id as the primary key of Label.
 */
using Tallarel.Helpdesk.DomainModel;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class LabelConfiguration : EntityTypeConfiguration<Label>
    {
        public LabelConfiguration()
        {
            // The key is declared explicitly here.
            this.HasKey(label => label.Id);
        }
    }
}
