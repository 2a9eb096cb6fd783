/*
 * Converts a domain absence-started notification to its REST resource. The generic ToRest
 * conversion builds the object, and then the absent user and the absence end are added.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Absences
{
    using DomainModel.Notifications.Absences;
    using HelpDesk.Domain.Model.Users.Rest;

    public static class AbsenceStartedNotificationPresenter
    {
        public static RestModels.Resources.Notifications.Absences.AbsenceStartedNotification ToRest(this AbsenceStartedNotification notification)
        {
            var result = notification.ToRest<AbsenceStartedNotification, RestModels.Resources.Notifications.Absences.AbsenceStartedNotification>();
            result.AbsentUser = notification.AbsentUser.ToRest().AsUserExtended();
            // Only End is copied; no start value is set on this resource.
            result.End = notification.End;
            return result;
        }
    }
}
