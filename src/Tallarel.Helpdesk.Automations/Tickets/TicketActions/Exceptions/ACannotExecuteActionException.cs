using System;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions
{
    /// <summary>
    /// An action that is refused by the state of its target rather than failing; the automation
    /// runners log it as a warning.
    /// </summary>
    public abstract class ACannotExecuteActionException : Exception
    {
        protected ACannotExecuteActionException(string message) : base(message)
        {
        }
    }
}
