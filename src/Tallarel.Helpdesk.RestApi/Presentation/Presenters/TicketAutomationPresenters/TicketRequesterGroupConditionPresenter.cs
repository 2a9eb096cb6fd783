/*
 * Presents a requester-group condition by copying its operator and converting its user group with
 * the injected user-group presenter. Its REST type uses the same operator and argument types as
 * RequesterGroupChangedConditionRest; only the class name tells the two conditions apart.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using UserGroup = Tallarel.Helpdesk.DomainModel.Users.UserGroup;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    /// <summary>
    /// Fixes the generic condition shape to an is-in-group operator and a REST user-group argument;
    /// it adds no members of its own.
    /// </summary>
    public class RequesterGroupConditionRest : ConditionWithArgument<OperatorIsInGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup>
    {
    }

    public class TicketRequesterGroupConditionPresenter : ATicketConditionPresenter<RequesterGroupCondition, RequesterGroupConditionRest>
    {
        private readonly IPresenter<UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public TicketRequesterGroupConditionPresenter(IPresenter<UserGroup, Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup> userGroupPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public override RequesterGroupConditionRest Present(RequesterGroupCondition condition)
        {
            var rest = base.Present(condition);

            rest.Operator = condition.Operator;
            // A null group gives a null argument and the user-group presenter is not called;
            // otherwise one group goes through it.
            rest.Argument = condition.Argument != null ? _userGroupPresenter.Present(condition.Argument) : null;

            return rest;
        }
    }
}
