/*
 * Abstract base for the error records that an AutomationRunException carries.
 */
namespace Tallarel.Helpdesk.Automations.AutomationExceptions
{
    public abstract class AutomationRunError
    {
    }
}
