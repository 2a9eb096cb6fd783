/*
 * Turns a domain absence notification into its REST resource. The generic ToRest conversion builds
 * the result, and then the absent user is attached.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Absences
{
    using DomainModel.Notifications.Absences;
    using HelpDesk.Domain.Model.Users.Rest;

    public static class AbsenceNotificationPresenter
    {
        public static RestModels.Resources.Notifications.Absences.AbsenceNotification ToRest(this AbsenceNotification notification)
        {
            var result = notification.ToRest<AbsenceNotification, RestModels.Resources.Notifications.Absences.AbsenceNotification>();
            // AbsentUser is read without a null check, so the notification must carry one.
            result.AbsentUser = notification.AbsentUser.ToRest().AsUserExtended();
            return result;
        }
    }
}
