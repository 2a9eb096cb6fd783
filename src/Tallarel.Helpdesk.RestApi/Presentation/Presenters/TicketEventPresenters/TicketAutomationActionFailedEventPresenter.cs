/*
 * Presents a failed automation action with the action's id and type and the automation's id. It
 * then looks the automation up to add its current name and whether it has been removed.
 */
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    [Presenter(typeof(TicketAutomationActionFailed))]
    public class TicketAutomationActionFailedEventPresenter : ATicketEventPresenter<TicketAutomationActionFailed, RestModels.Resources.TicketEvent.TicketAutomationActionFailed>
    {
        private readonly IAutomationRepository _automationRepository;

        public TicketAutomationActionFailedEventPresenter(IAutomationRepository automationRepository)
        {
            _automationRepository = automationRepository;
        }

        public override RestModels.Resources.TicketEvent.TicketAutomationActionFailed Present(TicketAutomationActionFailed e)
        {
            var restTicketAutomationActionFailed = base.Present(e);

            Automation automation;
            // The ids are copied from the event before the lookup, so they are present even when
            // the automation no longer exists.
            restTicketAutomationActionFailed.ActionId = e.ActionId.ToString();
            restTicketAutomationActionFailed.AutomationId = e.AutomationId.ToString();
            restTicketAutomationActionFailed.ActionType = e.ActionType;

            // If the automation is found, AutomationRemoved is false and AutomationName is its
            // Subject. If it is not found, AutomationRemoved is true and AutomationName is left
            // unset. Any other exception from the repository propagates.
            try
            {
                automation = _automationRepository.Get(e.AutomationId);
                restTicketAutomationActionFailed.AutomationRemoved = false;
                restTicketAutomationActionFailed.AutomationName = automation.Subject;
            }
            catch (NotFoundException<Automation>)
            {
                restTicketAutomationActionFailed.AutomationRemoved = true;
            }

            return restTicketAutomationActionFailed;
        }
    }
}
