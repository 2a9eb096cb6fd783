/*
 * Presents an extend-subject action by taking the result of the base presenter and putting the
 * action's ExtendSubject value in its argument.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Action = Tallarel.Helpdesk.RestModels.Resources.Automation.Action;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class ExtendTicketSubjectActionPresenter : ATicketActionPresenter<ExtendTicketSubjectAction, ActionWithArgument>
    {
        public override ActionWithArgument Present(ExtendTicketSubjectAction action)
        {
            var rest = base.Present(action);
            // The value is passed through unchanged, including a null or empty one.
            rest.Argument = action.ExtendSubject;

            return rest;
        }
    }
}
