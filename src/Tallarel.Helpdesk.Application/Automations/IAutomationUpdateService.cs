/*
 * Contract that applies an AutomationUpdate request model and returns no result.
 */
using Tallarel.Helpdesk.RestModels.Update;
namespace Tallarel.Helpdesk.Application.Automations
{
    public interface IAutomationUpdateService
    {
        void Update(AutomationUpdate ticketUpdate);
    }
}
