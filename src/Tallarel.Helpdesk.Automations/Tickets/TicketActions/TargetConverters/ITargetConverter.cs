/*
 * Converts a target into a ticket result through GetTicket.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters
{
    public interface ITargetConverter<in TTarget, out TResult>
    {
        TResult GetTicket(TTarget target);
    }
}
