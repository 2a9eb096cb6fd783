/*
 * Date is fixed at 0; Initiator and EventType follow as 1 and 2.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum TicketEventFilterType
    {
        Date = 0,
        Initiator,
        EventType
    }
}
