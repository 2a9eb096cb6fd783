/*
 * End-user ticket views, each pinned to a fixed number: 3, 4 and 7.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public enum EndUserViewType
    {
        WatchedTickets = 3,
        MyTickets = 4,
        NeedsMyApproval = 7
    }
}
