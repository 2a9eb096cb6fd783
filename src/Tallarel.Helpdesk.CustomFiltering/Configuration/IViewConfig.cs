/*
 * Exposes separate upper limits for a view's time range in days, hours and minutes.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Configuration
{
    public interface IViewConfig
    {
        int MaxViewDaysRange { get; }
        int MaxViewHoursRange { get; }
        int MaxViewMinutesRange { get; }
    }
}
