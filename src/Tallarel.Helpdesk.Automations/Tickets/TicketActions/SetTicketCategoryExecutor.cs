/*
 * Changes an unclosed ticket's category, and for after-update automations it may fill approval
 * from the new category's template. The repository receives a TicketUpdater holding only the Id
 * and the category. The single resulting event is returned in the run.
 */
using System.Linq;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SetTicketCategoryExecutor<T> : BaseTicketExecutor<T, SetTicketCategoryAction>
    {
        private readonly ITicketRepository _ticketRepository;
        private readonly ITicketApprovalService _ticketApprovalService;

        public SetTicketCategoryExecutor(ITicketRepository ticketRepository, ITargetConverter<T, Ticket> targetConverter, ITicketApprovalService ticketApprovalService)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketRepository = ticketRepository;
            _ticketApprovalService = ticketApprovalService;
        }

        protected override AutomationActionRun Execute(SetTicketCategoryAction action, Ticket ticket)
        {
            // Returns null instead of a run when the ticket already has this category, so no
            // update is written.
            if (action.Category == ticket.Category)
            {
                return null;
            }
            
            var ticketUpdater = new TicketUpdater()
            {
                Id = ticket.Id,
                Category = action.Category
            };
            var result = _ticketRepository.Update(ticketUpdater);
            var ticketEvent = result.Single();
            // Approval is filled only for an AfterUpdate trigger, when the ticket has no approval
            // decision yet and the new category has an approval template.
            if(action.Automation.AutomationTrigger == AutomationTrigger.AfterUpdate)
            {
                if(!ticket.ApprovalDecisionResult.HasValue && action.Category.ApprovalTemplate != null)
                {
                    _ticketApprovalService.FillTicket(ticket, action.Category.ApprovalTemplate);
                    // Only a TicketCategoryChangedEvent gets its NewSubject set to the template's
                    // Name; any other event type is returned unchanged.
                    if(ticketEvent is TicketCategoryChangedEvent)
                        ticketEvent.NewSubject = action.Category.ApprovalTemplate.Name;
                }
            }
            return new AutomationActionRun(true, action, ticketEvent);
        }
    }
}
