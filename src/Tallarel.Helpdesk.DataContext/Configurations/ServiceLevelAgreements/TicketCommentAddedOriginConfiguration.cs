/*
 * Gives TicketCommentAddedOrigin an optional link to the comment-added event it came from, with no
 * navigation back; deleting that event also deletes the origin row.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class TicketCommentAddedOriginConfiguration : EntityTypeConfiguration<TicketCommentAddedOrigin>
    {
        public TicketCommentAddedOriginConfiguration()
        {
            HasOptional(e => e.TicketCommentAddedEvent)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
