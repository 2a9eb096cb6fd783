/*
 * Contract for the order in which an automation's actions are executed.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Base
{
    public interface IAutomationActionOrder
    {
        IOrderedEnumerable<AutomationAction> OrderActions(Automation automation);
    }
}
