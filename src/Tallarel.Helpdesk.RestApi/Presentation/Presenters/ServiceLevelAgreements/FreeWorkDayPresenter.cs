/*
 * Converts a free work day stored as a start-and-end span into one local calendar date.
 * UnifiedPresent shifts the span to local time and validates it, and Present copies its Id, Date
 * and Title into a new object.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements {
    using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
    using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System;
    using System.Web;

    public class FreeWorkDayPresenter : Presentation.Presenters.IPresenter<Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.FreeWorkDay, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay> {
        public Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay Present(Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.FreeWorkDay presentable) {
            var unifiedFreeWorkDay = UnifiedPresent(presentable);
            return new Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay {
                Id = unifiedFreeWorkDay.Id,
                Date = unifiedFreeWorkDay.Date,
                Title = unifiedFreeWorkDay.Title
            };
        }

        private Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay UnifiedPresent(Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.FreeWorkDay presentable) {
            DateTime start = (presentable.StartDate + presentable.ToLocalTimeOffset);
            // EndDate is treated as exclusive, so one day is taken off. For example, StartDate at
            // 22:00 and EndDate at 22:00 a day later with a two-hour offset give start and end
            // both at 00:00 of the same day.
            DateTime end = (presentable.EndDate + presentable.ToLocalTimeOffset).AddDays(-1);

            if (start.Date == end.Date) {
                return new Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.FreeWorkDay {
                    Id = presentable.Id.ToString(),
                    Date = start.Date,
                    Title = presentable.Title
                };
            }

            // A span covering more than one local day ends here with an ArgumentException.
            throw new ArgumentException("Error converting FreeWorkDay to LocalTime");
        }
    }
}
