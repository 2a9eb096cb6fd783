/*
 * Exposes which TicketConditionType member a condition reports.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public interface ITicketConditionType
    {
        TicketConditionType Type { get; }
    }
}
