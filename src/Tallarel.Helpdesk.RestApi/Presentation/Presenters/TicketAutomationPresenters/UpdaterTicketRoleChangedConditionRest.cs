/*
 * Presents a user-ticket-role condition in REST form. It copies the operator and a UserTicketRole
 * argument, and it also sets the condition Type itself after the base presenter runs.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using System;
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    /// <summary>
    /// The operator and argument here are ticket-role types rather than helpdesk user-role types.
    /// </summary>
    public class UpdaterTicketRoleChangedConditionRest
        : ConditionWithArgument<OperatorIsTicketRole, UserTicketRole>
    {
    }

    [Component]
    public class UserTicketRoleConditionPresenter : ATicketConditionPresenter<UserTicketRoleCondition, UpdaterTicketRoleChangedConditionRest>
    {
        public override UpdaterTicketRoleChangedConditionRest Present(UserTicketRoleCondition condition)
        {
            UpdaterTicketRoleChangedConditionRest restCondition = base.Present(condition);

            // This is the only presenter in these files that sets Type. It runs after base.Present
            // returns, so UpdaterTicketRole replaces any value the base assigned. Moving this line
            // above the base call is not possible, because the object does not exist until then.
            restCondition.Type = TicketConditionType.UpdaterTicketRole;
            restCondition.Operator = condition.Operator;
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
