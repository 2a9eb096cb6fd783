/*
 * Contract that builds a domain Automation from a NewAutomation request model.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.Application.Automations
{
    public interface IAutomationFactory
    {
        Automation CreateAutomation(NewAutomation newAutomation);
    }
}
