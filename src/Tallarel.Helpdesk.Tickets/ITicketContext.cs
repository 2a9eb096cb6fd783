/*
 * An Entity Framework data context contract exposing IDbSet collections for tickets, ticket
 * events, ticket custom fields, custom fields and ticket assets.
 */
namespace Tallarel.Helpdesk.Tickets
{
    using System.Data.Entity;
    using Tallarel.Helpdesk.DomainModel.CustomFields;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Tickets;

    public interface ITicketContext
    {
        IDbSet<TicketEvent> TicketEvents { get; }

        IDbSet<Ticket> Tickets { get; }

        IDbSet<TicketCustomField> TicketCustomFields { get; }

        IDbSet<TicketAsset> TicketAssets { get; }

        IDbSet<CustomField> CustomFields { get; }
    }
}
