using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using Automation = Tallarel.Helpdesk.DomainModel.Automations.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class TicketAutomationPresenter : IPresenter<Automation, RestModels.Resources.Automation.Automation>
    {
        private readonly IPresenterFacade _presenterFascade;

        public TicketAutomationPresenter(IPresenterFacade presenterFascade)
        {
            _presenterFascade = presenterFascade;
        }

        /// <summary>
        /// Builds the full automation response, delegating each nested action, condition and entity
        /// to the facade.
        /// </summary>
        public RestModels.Resources.Automation.Automation Present(Automation automation)
        {
            // Deleted actions are filtered out, so the response never lists them; each action is
            // presented with its automation as context.
            var actions = automation.Actions.Where(a => !a.Deleted).Select(a => _presenterFascade.PresentTicketAction(a, automation))
                .ToArray();
            // Conditions are not filtered by any deleted flag and are all presented in their
            // stored order.
            var conditions = automation.Conditions.Select(c => _presenterFascade.PresentTicketCondition(c, automation)).ToArray();

            var automationRest = new RestModels.Resources.Automation.Automation
                                     {
                                         Assignee = automation.Assignee != null
                                                        ? _presenterFascade.PresentUser(automation.Assignee).AsUserExtended()
                                                        : null,
                                         Category = automation.Category != null
                                                        ? _presenterFascade.PresentCategoryWithCategoryFolder(automation.Category)
                                                        : null,
                                         RelatedDevice =
                                             automation.RelatedDevice != null
                                                 ? _presenterFascade.PresentDevice(automation.RelatedDevice)
                                                 : null,
                                         Priority = automation.Priority != null ? _presenterFascade.PresentPriority(automation.Priority) : null,
                                         Actions = actions,
                                         Conditions = conditions,
                                         AutomationId = automation.AutomationId.ToString(),
                                         CreationDate = automation.CreationDate,
                                         EntityType = automation.EntityType,
                                         IsActive = automation.IsActive,
                                         OrderPosition = automation.OrderPosition,
                                         RestCategoriesIds = automation.CategoryIds.ToRestModels(),
                                         Subject = automation.Subject,
                                         TicketCreationSource = automation.CreationSource,
                                         TicketStatus = automation.TicketStatus
                                     };

            return automationRest;
        }
    }
}
