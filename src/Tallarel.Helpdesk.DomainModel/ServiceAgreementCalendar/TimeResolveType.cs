/*
 * Two resolve-time kinds; FirstRespond is 0 and therefore the default.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar
{
    public enum TimeResolveType
    {
        FirstRespond,
        SummaryOpenTime
    }
}
