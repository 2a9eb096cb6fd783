/*
 * Kinds of error a ticket automation action can report: a failed email send or a deleted user.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public enum TicketAutomationActionErrorType
    {
        TicketAutomationActionEmailSendError,
        TicketAutomationActionUserDeletedError
    }
}
