/*
 * Builds the REST form of a ticket automation action from the fields all actions share: the id as
 * a string, the type and the deleted flag. Derived presenters call this Present first and then set
 * their own argument on the object it returns.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Action = Tallarel.Helpdesk.RestModels.Resources.Automation.Action;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public abstract class ATicketActionPresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto>
        where TPresentable : AutomationAction, IActionType<TicketActionType>
        where TDto : Action, new()
    {
        public virtual TDto Present(TPresentable action)
        {
            var dto = new TDto
            {
                Id = action.Id.ToString(),
                Type = action.Type,
                Deleted = action.Deleted
            };

            return dto;
        }
    }
}
