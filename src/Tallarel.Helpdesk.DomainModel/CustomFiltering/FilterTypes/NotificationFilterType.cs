/*
 * Subject, Importance and Date, numbered 0 to 2 by order.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum NotificationFilterType
    {
        Subject,
        Importance,
        Date
    }
}
