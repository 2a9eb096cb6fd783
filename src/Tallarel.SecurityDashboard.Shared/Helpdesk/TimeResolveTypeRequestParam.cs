/*
 * Lists time resolve types. ParseEnum maps unknown text to FirstRespond (0), not All, though "all"
 * or "-1" parse to All.
 */
namespace Tallarel.SecurityDashboard.Shared.Helpdesk
{
    public enum TimeResolveTypeRequestParam
    {
        FirstRespond,
        SummaryOpenTime,
        All = -1
    }
}
