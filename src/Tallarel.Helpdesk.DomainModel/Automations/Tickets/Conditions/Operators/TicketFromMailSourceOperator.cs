/*
 * Is, IsNot and IsToAddress, numbered 0 to 2.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum TicketFromMailSourceOperator
    {
        Is,
        IsNot,
        IsToAddress
    }
}
