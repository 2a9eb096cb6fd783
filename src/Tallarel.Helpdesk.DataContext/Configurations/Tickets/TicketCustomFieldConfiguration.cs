/*
 * Maps per-ticket custom field values, each tied to one ticket (cascading) and one field
 * definition. A unique index limits each ticket to one row per field, and every typed value column
 * gets its own index.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets;

public class TicketCustomFieldConfiguration : EntityTypeConfiguration<TicketCustomField>
{
    public TicketCustomFieldConfiguration()
    {
        HasKey(x => x.Id);
        
        HasRequired(ticketCustomField => ticketCustomField.Ticket)
            .WithMany(ticket => ticket.TicketCustomFields)
            .HasForeignKey(ticketCustomField => ticketCustomField.TicketId)
            .WillCascadeOnDelete(true);

        // Without cascade, the database refuses to delete a field definition while value rows
        // still reference it.
        HasRequired(ticketCustomField => ticketCustomField.CustomField)
            .WithMany()
            .HasForeignKey(ticketCustomField => ticketCustomField.CustomFieldId)
            .WillCascadeOnDelete(false);
        
        Property(x => x.TicketId).HasColumnName("Ticket_Id");
        Property(x => x.CustomFieldId).HasColumnName("CustomField_Id");
        
        HasIndex(x => new { x.TicketId, x.CustomFieldId })
            .IsUnique();

        HasIndex(x => x.CustomFieldId);

        HasIndex(x => x.TextValue);
        HasIndex(x => x.NumberIntValue);
        HasIndex(x => x.NumberDecimalValue);
        HasIndex(x => x.BoolValue);
        HasIndex(x => x.DateTimeValue);

        
        // TextValues gets no column and is never stored.
        Ignore(x => x.TextValues);
    }
}
