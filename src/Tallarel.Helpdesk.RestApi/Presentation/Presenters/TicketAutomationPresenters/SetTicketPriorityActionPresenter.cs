/*
 * Presents a set-priority action whose argument is the action's priority converted by the injected
 * priority presenter.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Priority = Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SetTicketPriorityActionPresenter : ATicketActionPresenter<SetTicketPriorityAction, ActionWithArgument>
    {
        private readonly IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;

        public SetTicketPriorityActionPresenter(IPresenter<Priority, Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter)
        {
            _priorityPresenter = priorityPresenter;
        }

        public override ActionWithArgument Present(SetTicketPriorityAction action)
        {
            var rest = base.Present(action);
            // A null priority skips the nested presenter and leaves the argument null. The Object
            // cast makes the conditional's result type object, so both the presented priority and
            // null fit the untyped argument.
            rest.Argument = action.Priority != null ? _priorityPresenter.Present(action.Priority) : (Object)null;

            return rest;
        }
    }
}
