/*
 * Maps TicketLink with Id as its key and three required references, one to a user and one each to
 * the source and target tickets, none with an inverse collection.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets
{
    public class TicketLinkConfiguration : EntityTypeConfiguration<TicketLink>
    {
        public TicketLinkConfiguration()
        {
            this.HasKey(l => l.Id);
            this.HasRequired(l => l.User).WithMany();
            this.HasRequired(l => l.Source).WithMany();
            this.HasRequired(l => l.Target).WithMany();
        }
    }
}
