/*
 * Presents a public-comment-added condition in REST form, with an added-style operator and a
 * nullable helpdesk user role as its argument. The base presenter builds the object and this class
 * fills in the two condition fields.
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
    /// This has the same shape as the internal-comment REST type, but it is a separate class so
    /// each condition has its own REST type.
    /// </summary>
    public class PublicCommentChangedConditionRest : ConditionWithArgument<
        AddedOperator,
        UserRoleHd?>
    {
    }

    [Component]
    public class TicketPublicCommentAddedConditionPresenter : ATicketConditionPresenter<
            PublicCommentAddedCondition,
            PublicCommentChangedConditionRest>
    {
        public override PublicCommentChangedConditionRest Present(PublicCommentAddedCondition condition)
        {
            PublicCommentChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The role is assigned as-is with no conversion or check.
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
