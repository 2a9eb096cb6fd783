/*
 * Marks a boundary of a working day: Start is 0 and End is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar
{
    public enum WorkingDayType
    {
        Start,
        End
    }
}
