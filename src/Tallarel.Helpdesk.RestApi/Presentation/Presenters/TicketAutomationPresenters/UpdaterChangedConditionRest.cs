/*
 * Presents a UserRoleOnUpdateCondition in REST form as an UpdaterChangedConditionRest. The base
 * presenter builds the object and this class copies an is-operator and a helpdesk user role.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    /// <summary>
    /// The role argument is not nullable, unlike the comment-added REST types, so this shape always
    /// carries a role.
    /// </summary>
    public class UpdaterChangedConditionRest
        : ConditionWithArgument<OperatorIs, UserRoleHd>
    {
    }

    [Component]
    public class UserRoleOnUpdateConditionPresenter : ATicketConditionPresenter<
            UserRoleOnUpdateCondition,
            UpdaterChangedConditionRest>
    {
        public override UpdaterChangedConditionRest Present(UserRoleOnUpdateCondition condition)
        {
            UpdaterChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The role is copied unchanged from the domain condition.
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
