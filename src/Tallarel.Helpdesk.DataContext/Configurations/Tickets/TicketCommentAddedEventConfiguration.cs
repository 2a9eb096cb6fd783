/*
 * Gives comment-added events optional, cascading attachments and a many-to-many article link with
 * no inverse navigation, stored in a join table.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets;

internal class TicketCommentAddedEventConfiguration : EntityTypeConfiguration<TicketCommentAddedEvent>
{
    public TicketCommentAddedEventConfiguration()
    {
        HasMany(comment => comment.Attachments).WithOptional().WillCascadeOnDelete();
        HasMany(comment => comment.Articles).WithMany();
    }
}
