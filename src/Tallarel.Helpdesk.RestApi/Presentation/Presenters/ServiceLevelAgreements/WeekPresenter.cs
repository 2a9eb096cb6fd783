/*
 * Maps a domain SLA week to its REST form by copying the id and presenting each weekday entry, in
 * order, through the injected weekday presenter. An exception from that presenter propagates, so
 * one invalid entry fails the whole week.
 */
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class WeekPresenter : IPresenter<Helpdesk.DomainModel.ServiceAgreementCalendar.Week, Week>
    {
        private readonly IPresenter<Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours, WeekDayWorkHours> _weekDaysPresenter;

        public WeekPresenter(IPresenter<Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours, WeekDayWorkHours> weekDaysPresenter)
        {
            _weekDaysPresenter = weekDaysPresenter;
        }

        public Week Present(Helpdesk.DomainModel.ServiceAgreementCalendar.Week presentable)
        {
            return new Week
            {
                Id = presentable.Id,
                WeekDays = presentable.WeekDays.Select(d=>_weekDaysPresenter.Present(d)).ToList()
            };
        }
    }
}
