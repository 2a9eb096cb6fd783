using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using Automation = Tallarel.Helpdesk.DomainModel.Automations.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class TicketAutomationPresenter : IPresenter<Automation, RestModels.Resources.Automation.Automation>
    {
        private readonly Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenterFacade _presenterFascade;

        public TicketAutomationPresenter(Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenterFacade presenterFascade)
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
            // Deleted actions are filtered out, so the response never lists them.
            var actions = automation.Actions.Where(a => !a.Deleted).Select(a => _presenterFascade.PresentTicketAction(a))
                .ToList();
            // Conditions are not filtered by any deleted flag and are all presented in their
            // stored order, each with its automation as context.
            var conditions = automation.Conditions.Select(c => _presenterFascade.PresentTicketCondition(c, automation)).ToList();

            var automationRest = new RestModels.Resources.Automation.Automation
                                     {
                                         Actions = actions,
                                         AutomationTrigger = automation.AutomationTrigger,
                                         Conditions = conditions,
                                         CreationDate = automation.CreationDate,
                                         Deleted = automation.Deleted,
                                         Description = automation.Description,
                                         Id = automation.Id.ToString(),
                                         IsActive = automation.IsActive,
                                         Quantifier = automation.Quantifier.ToString(),
                                         Subject = automation.Subject
                                     };

            return automationRest;
        }
    }
}
