/*
 * Returns an automation's non-deleted actions with email notification sends placed after all other
 * action types.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Base
{
    public class AutomationActionOrder : IAutomationActionOrder
    {
        public IOrderedEnumerable<AutomationAction> OrderActions(Automation automation)
        {
            // OrderBy is stable, so for actions [email, status, email] the result is [status,
            // email, email].
            return automation.Actions.Where(x => !x.Deleted).OrderBy(
                a =>
                    a.Type == TicketActionType.SendEmailNotification
                        ? 1
                        : 0);
        }
    }
}
