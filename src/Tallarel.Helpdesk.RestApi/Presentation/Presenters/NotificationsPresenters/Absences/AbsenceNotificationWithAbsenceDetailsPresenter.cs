/*
 * Builds the REST form of an absence notification that carries absence details. It starts from the
 * generic ToRest conversion and then copies the absent user, the originating user and the absence
 * period onto it.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Absences
{
    using DomainModel.Notifications.Absences;
    using HelpDesk.Domain.Model.Users.Rest;

    public static class AbsenceNotificationWithAbsenceDetailsPresenter
    {
        public static RestModels.Resources.Notifications.Absences.AbsenceNotificationWithAbsenceDetails ToRest(this AbsenceNotificationWithAbsenceDetails notification)
        {
            var result = notification.ToRest<AbsenceNotificationWithAbsenceDetails, RestModels.Resources.Notifications.Absences.AbsenceNotificationWithAbsenceDetails>();
            result.AbsentUser = notification.AbsentUser.ToRest().AsUserExtended();
            // OriginUser gets the plain REST user, while the absent user on the line above is also
            // passed through AsUserExtended.
            result.OriginUser = notification.OriginUser.ToRest();
            result.Start = notification.Start;
            result.End = notification.End;
            return result;
        }
    }
}
