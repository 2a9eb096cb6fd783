/*
 * Maps an automation action to the plain REST Action with only its id as a string, type and
 * deleted flag, with no argument. It builds the object itself instead of deriving from
 * ATicketActionPresenter.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Action = Tallarel.Helpdesk.RestModels.Resources.Automation.Action;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SimpleActionPresenter : IPresenter<AutomationAction, Action>
    {
        public Action Present(AutomationAction presentable)
        {
            return new Action
            {
                Id = presentable.Id.ToString(),
                Type = presentable.Type,
                Deleted = presentable.Deleted
            };
        }
    }
}
