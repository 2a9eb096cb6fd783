/*
 * Maps a domain automation to its short REST form holding only the id as a string, the subject and
 * the deleted flag, leaving out the trigger, conditions and actions that TicketAutomationPresenter
 * fills in.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Automation = Tallarel.Helpdesk.DomainModel.Automations.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SimpleAutomationPresenter : IPresenter<Automation, AutomationSimple>
    {
        public AutomationSimple Present(Automation presentable)
        {
            return new AutomationSimple
            {
                Id = presentable.Id.ToString(),
                Subject = presentable.Subject,
                Deleted = presentable.Deleted
            };
        }
    }
}
