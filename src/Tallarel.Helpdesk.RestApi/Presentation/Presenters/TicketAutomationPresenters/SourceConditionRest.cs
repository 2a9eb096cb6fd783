/*
 * Presents a ticket-source condition in REST form, with the same source operator and string-array
 * argument as the source-changed condition. The base presenter builds the object first.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    /// <summary>
    /// This is a separate type with the same shape as SourceChangedConditionRest, so each domain
    /// condition keeps its own REST type.
    /// </summary>
    public class SourceConditionRest : ConditionWithArrayArgument<
            TicketFromMailSourceOperator,
            string>
    {
    }

    [Component]
    public class TicketSourceConditionPresenter : ATicketConditionPresenter<
            TicketSourceCondition,
            SourceConditionRest>
    {
        public override SourceConditionRest Present(TicketSourceCondition condition)
        {
            SourceConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The array comes straight from the domain condition with no further processing.
            restCondition.Argument = condition.GetArgumentAsArray();

            return restCondition;
        }
    }
}
