/*
 * Six subject kinds numbered 0 to 5, with ServiceLevelAgreement last.
 */
namespace Tallarel.Helpdesk.DomainModel.Notifications
{
    public enum NotificationSubjectType
    {
        Tickets,
        Watchers,
        Absences,
        Automations,
        Errors,
        ServiceLevelAgreement
    }
}
