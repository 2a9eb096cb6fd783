/*
 * Ticket event filter on the user who started an event, reported under the Initiator sub-type. Its
 * parameterless constructor is public and leaves Initiator null.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent
{
    public class TicketEventInitiatorFilter : Filter
    {
        public override FilterType FilterType => new FilterType(TicketEventFilterType.Initiator);
        public virtual User Initiator { get; protected set; }

        public TicketEventInitiatorFilter(User initiator)
        {
            Initiator = initiator;
        }

        public TicketEventInitiatorFilter()
        {
        }
    }
}
