/*
 * Carries out a set-status automation action on a ticket that a converter resolves from the
 * target, and writes the new status through the ticket repository. The supplied converter is
 * wrapped in ToUnclosedTicketConverter before the base executor receives it.
 */
using System.Linq;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    /// <summary>
    /// Sets an open ticket's status when it differs from the current one.
    /// </summary>
    public class SetTicketStatusExecutor<T> : BaseTicketExecutor<T, SetTicketStatusAction>
    {
        private readonly ITicketRepository _ticketRepository;

        public SetTicketStatusExecutor(ITicketRepository ticketRepository, ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketRepository = ticketRepository;
        }

        protected override AutomationActionRun Execute(SetTicketStatusAction action, Ticket ticket)
        {
            // When the status is already the requested one, null is returned in place of a run and
            // no update is made.
            if (action.TicketStatus == ticket.Status)
            {
                return null;
            }

            // Only Id and Status are set on the updater.
            var ticketUpdater = new TicketUpdater()
            {
                Id = ticket.Id,
                Status = action.TicketStatus
            };
            var result = _ticketRepository.Update(ticketUpdater);
            // Single throws unless Update returned exactly one item.
            return new AutomationActionRun(true, action, result.Single());
        }
    }
}
