/*
 * Prepends the action's ExtendSubject text to the subject of an unclosed ticket and saves it
 * through the repository.
 */
using System.Linq;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class ExtendTicketSubjectExecutor<T> : BaseTicketExecutor<T, ExtendTicketSubjectAction>
    {
        private readonly ITicketRepository _ticketRepository;

        public ExtendTicketSubjectExecutor(ITicketRepository ticketRepository, ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketRepository = ticketRepository;
        }

        protected override AutomationActionRun Execute(ExtendTicketSubjectAction action, Ticket ticket)
        {
            // Only Id and Subject are set. The prefix is added on every run, so a subject "Help"
            // with prefix "[VIP] " becomes "[VIP] Help", then "[VIP] [VIP] Help" on a second run.
            var ticketUpdater = new TicketUpdater()
            {
                Id = ticket.Id,
                Subject = $"{action.ExtendSubject}{ticket.Subject}"
            };
            var result = _ticketRepository.Update(ticketUpdater);
            
            // Single throws unless the update yields exactly one event.
            return new AutomationActionRun(true, action, result.Single());
        }
    }
}
