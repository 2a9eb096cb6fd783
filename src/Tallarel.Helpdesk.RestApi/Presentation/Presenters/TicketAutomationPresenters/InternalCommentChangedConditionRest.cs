/*
 * Presents an internal-comment-added condition in REST form. It takes the object the base
 * presenter builds and fills in an added-style operator and a helpdesk user role argument.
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
    /// The argument type is a nullable role, so the REST shape can hold a condition that has no
    /// role value.
    /// </summary>
    public class InternalCommentChangedConditionRest : ConditionWithArgument<AddedOperator, UserRoleHd?>
    {
    }

    [Component]
    public class TicketInternalCommentAddedConditionPresenter : ATicketConditionPresenter<
            InternalCommentAddedCondition,
            InternalCommentChangedConditionRest>
    {
        public override InternalCommentChangedConditionRest Present(InternalCommentAddedCondition condition)
        {
            InternalCommentChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The role is copied directly with no conversion. Any null the domain side allows
            // passes straight through.
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
