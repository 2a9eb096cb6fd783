/*
 * Two directions, Incoming = 0 and Outgoing = 1, by order.
 */
namespace Tallarel.Helpdesk.DomainModel.Email
{
    public enum EmailStampDirection
    {
        Incoming,
        Outgoing
    }
}
