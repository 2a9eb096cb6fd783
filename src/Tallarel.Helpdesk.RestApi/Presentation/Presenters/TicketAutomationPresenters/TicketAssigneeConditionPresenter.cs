/*
 * Presents an assignee condition. AssigneeConditionRest fixes the condition shape to an
 * is-operator and a UserExtended argument.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class AssigneeConditionRest : ConditionWithArgument<FullOperatorIs, UserExtended>
    {
    }

    public class TicketAssigneeConditionPresenter : ATicketConditionPresenter<AssigneeCondition, AssigneeConditionRest>
    {
        public override AssigneeConditionRest Present(AssigneeCondition condition)
        {
            var rest = base.Present(condition);
            rest.Operator = condition.Operator;
            // The null-conditional leaves the argument null when there is no user; otherwise the
            // user is converted by ToRest and AsUserExtended, with no injected presenter.
            rest.Argument = condition.Argument?.ToRest().AsUserExtended();
            return rest;
        }
    }
}
