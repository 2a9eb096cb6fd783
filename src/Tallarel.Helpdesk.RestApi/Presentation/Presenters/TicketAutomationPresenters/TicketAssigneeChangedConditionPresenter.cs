/*
 * Presents an assignee-changed condition. AssigneeChangedConditionRest fixes the condition shape
 * to a changed-with-set operator and a UserExtended argument.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class AssigneeChangedConditionRest : ConditionWithArgument<FullChangedWithSetOperator, UserExtended>
    {
    }

    public class TicketAssigneeChangedConditionPresenter : ATicketConditionPresenter<AssigneeChangedCondition, AssigneeChangedConditionRest>
    {
        public override AssigneeChangedConditionRest Present(AssigneeChangedCondition condition)
        {
            var rest = base.Present(condition);
            rest.Operator = condition.Operator;
            // The null-conditional leaves the argument null when there is no user; otherwise the
            // user is converted by ToRest and AsUserExtended rather than by an injected presenter.
            rest.Argument = condition.Argument?.ToRest().AsUserExtended();
            return rest;
        }
    }
}
