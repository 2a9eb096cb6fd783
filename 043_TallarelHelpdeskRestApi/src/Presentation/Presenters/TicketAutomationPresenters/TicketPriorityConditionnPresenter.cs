using Tallarel.Helpdesk.Automations.Tickets.TicketCondititions;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using System;
using ResourcesAutomation = Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    [Presenter(typeof(PriorityCondition))]
    public class TicketPriorityConditionnPresenter : ATicketConditionPresenter<PriorityCondition, ResourcesAutomation.ConditionWithArgument>
    {
        /// <summary>
        /// Adds the operator and argument to the fields filled by the shared condition presenter.
        /// </summary>
        public override ResourcesAutomation.ConditionWithArgument Present(PriorityCondition condition)
        {
            var result = base.Present(condition);
            result.Operator = condition.Operator.ToString();
            // Guid.Empty means no priority was chosen and is sent as null rather than the all-zero
            // string.
            result.Argument = condition.Argument != Guid.Empty ? condition.Argument.ToString() : null;
            return result;
        }
    }
}
