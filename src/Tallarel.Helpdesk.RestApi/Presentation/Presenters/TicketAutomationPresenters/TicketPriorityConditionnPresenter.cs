/*
 * Presents a ticket automation condition on priority. The shared condition presenter builds the
 * result, and this class then adds the operator and the referenced priority.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using ResourcesAutomation = Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    [Presenter(typeof(PriorityCondition))]
    public class TicketPriorityConditionnPresenter : ATicketConditionPresenter<PriorityCondition, ResourcesAutomation.ConditionWithArgument>
    {
        public override ResourcesAutomation.ConditionWithArgument Present(PriorityCondition condition)
        {
            // The base call must come first, since it creates the object that the following lines
            // fill in.
            var result = base.Present(condition);
            result.Operator = condition.Operator.ToString();
            // A condition without a priority sends a null argument, otherwise the priority's id.
            result.Argument = condition.Argument?.Id.ToString();
            return result;
        }
    }
}
