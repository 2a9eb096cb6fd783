/*
 * Builds the REST form of a ticket automation condition from its id, turned into a string, and its
 * type; no deleted flag is copied. Derived presenters call this Present first and then set the
 * operator and argument on the object it returns.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Condition = Tallarel.Helpdesk.RestModels.Resources.Automation.Condition;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public abstract class ATicketConditionPresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto>
        where TPresentable : AutomationCondition, ITicketConditionType
        where TDto : Condition, new()
    {
        public virtual TDto Present(TPresentable condition)
        {
            var dto = new TDto
            {
                Id = condition.Id.ToString(),
                Type = condition.Type
            };

            return dto;
        }
    }
}
