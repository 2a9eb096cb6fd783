/*
 * Event bus handler groups, numbered in sequence from Default at 0 to AdminAndUser at 9.
 */
namespace Tallarel.HelpDesk.Domain.Model.EventBus
{
    public enum HandlerGroup
    {
        Default,

        /// <summary>
        /// This member is obsolete as an error, so any use fails to compile. It still holds the
        /// value 1, so the members after it keep their numbers.
        /// </summary>
        [System.Obsolete("SearchIndex group is not supported", true)]
        SearchIndex,

        Automation,
        EmailNotification,
        SignalR,
        CustomFiltering,
        Notifications,
        ServiceLevelAgreement = 7,
        Chat = 8,
        AdminAndUser = 9,
    }
}
