/*
 * Presents a ticket-source-changed condition in REST form, with a source operator and an array of
 * strings. The base presenter builds the object and this class copies in the operator and the
 * array.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    /// <summary>
    /// This derives from the array-argument REST base, unlike most of these condition types, so the
    /// argument is a string array and not one string.
    /// </summary>
    public class SourceChangedConditionRest : ConditionWithArrayArgument<
            TicketFromMailSourceOperator,
            string>
    {
    }

    [Component]
    public class TicketSourceChangedConditionPresenter : ATicketConditionPresenter<
            TicketSourceChangedCondition,
            SourceChangedConditionRest>
    {
        public override SourceChangedConditionRest Present(TicketSourceChangedCondition condition)
        {
            SourceChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The domain condition supplies its argument already as an array through
            // GetArgumentAsArray, so no joining or conversion is done here.
            restCondition.Argument = condition.GetArgumentAsArray();

            return restCondition;
        }
    }
}
