/*
 * Sets the priority of an unclosed ticket through the repository and returns the single resulting
 * event in a successful run.
 */
using System.Linq;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketPriorityExecutor<T> : BaseTicketExecutor<T, SetTicketPriorityAction>
    {
        private readonly ITicketRepository _ticketRepository;

        public SetTicketPriorityExecutor(ITicketRepository ticketRepository, ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketRepository = ticketRepository;
        }

        protected override AutomationActionRun Execute(SetTicketPriorityAction action, Ticket ticket)
        {
            // An unchanged priority returns null without touching the repository. The base Execute
            // passes that null straight to its caller.
            if (action.Priority == ticket.Priority)
            {
                return null;
            }
            
            // Only Id and Priority are set on the updater, and the Update result must hold exactly
            // one event or Single throws.
            var ticketUpdater = new TicketUpdater()
            {
                Id = ticket.Id,
                Priority = action.Priority
            };
            var result = _ticketRepository.Update(ticketUpdater);
            return new AutomationActionRun(true, action, result.Single());
        }
    }
}
