/*
 * Shared base for ticket action executors. The public Execute converts the target to a Ticket
 * through the subclass-supplied converter, casts the action to the subclass's type and dispatches
 * to the abstract Execute.
 */
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public abstract class BaseTicketExecutor<TTarget, TAction> : IActionExecutor<TTarget, AutomationActionRun>
        where TAction : AutomationAction
    {
        private readonly ITargetConverter<TTarget, Ticket> _targetConverter;
        
        protected BaseTicketExecutor(ITargetConverter<TTarget, Ticket> targetConverter)
        {
            _targetConverter = targetConverter;
        }

        public AutomationActionRun Execute(AutomationAction actionBase, TTarget target)
        {
            var ticket = _targetConverter.GetTicket(target);
            // Conversion runs before this cast, which throws InvalidCastException if the action's
            // type does not match the executor's TAction.
            var action = (TAction)actionBase;
                
            return Execute(action, ticket);
        }
        
        protected abstract AutomationActionRun Execute(TAction action, Ticket ticket);
    }
}
