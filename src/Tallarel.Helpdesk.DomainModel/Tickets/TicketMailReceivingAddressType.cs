/*
 * Mail header field that received the ticket: To is 0 and the default, Cc is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public enum TicketMailReceivingAddressType
    {
        To,
        Cc
    }
}
