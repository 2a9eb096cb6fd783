/*
 * Presents an assignee-group condition by copying its operator and converting its user group with
 * the injected user-group presenter. The REST shape, AssigneeGroupConditionRest, is not declared
 * next to this presenter, unlike most of the condition REST types here.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using UserGroup = Tallarel.Helpdesk.DomainModel.Users.UserGroup;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class TicketAssigneeGroupConditionPresenter : ATicketConditionPresenter<AssigneeGroupCondition, AssigneeGroupConditionRest>
    {
        private readonly IPresenter<UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public TicketAssigneeGroupConditionPresenter(IPresenter<UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> userGroupPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public override AssigneeGroupConditionRest Present(AssigneeGroupCondition condition)
        {
            var rest = base.Present(condition);

            rest.Operator = condition.Operator;
            // A null group gives a null argument and the nested presenter is not called. The
            // requester-group presenters use the same null check.
            rest.Argument = condition.Argument != null ? _userGroupPresenter.Present(condition.Argument) : null;

            return rest;
        }
    }
}
