/*
 * Presents a set-status action: the base presenter fills the shared fields and the ticket status
 * is stored in the argument as the text its ToString returns.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SetTicketStatusActionPresenter : ATicketActionPresenter<SetTicketStatusAction, ActionWithArgument>
    {
        public override ActionWithArgument Present(SetTicketStatusAction action)
        {
            var rest = base.Present(action);
            rest.Argument = action.TicketStatus.ToString();

            return rest;
        }
    }
}
