/*
 * Maps Ticket for Entity Framework so that the database assigns DisplayId, attachments go with
 * their ticket on delete, and lookup and user links never cascade.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
	public class TicketConfiguration : EntityTypeConfiguration<Ticket>
	{
		public TicketConfiguration()
		{
			Property(ticket => ticket.DisplayId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

			HasMany(ticket => ticket.Attachments)
				.WithOptional()
				.WillCascadeOnDelete();

			// Because cascade is off on these links, deleting a category, priority or user that
			// tickets still reference is refused by the database instead of deleting those
			// tickets.
			HasRequired(ticket => ticket.Category)
				.WithMany()
				.WillCascadeOnDelete(false);

			HasRequired(ticket => ticket.Priority)
				.WithMany()
				.WillCascadeOnDelete(false);

			HasRequired(ticket => ticket.Requester)
				.WithMany()
				.WillCascadeOnDelete(false);

			HasRequired(ticket => ticket.CreatorUser)
				.WithMany()
				.WillCascadeOnDelete(false);

			HasOptional(ticket => ticket.Assignee)
				.WithMany()
				.WillCascadeOnDelete(false);
		}
	}
}
