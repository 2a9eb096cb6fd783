/*
 * Converts a new week schedule into a domain Week. It first rejects repeated day names, then
 * converts each day's work hours through the injected per-day converter and hands the results to
 * the Week constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class WeekConverter : IRestModelConverter<NewWeek, Week>
    {
        private readonly IRestModelConverter<NewWeekDayWorkHours, WeekDayWorkHours> _weekDayWorkHourConverter;

        public WeekConverter(IRestModelConverter<NewWeekDayWorkHours, WeekDayWorkHours> weekDayWorkHourConverter)
        {
            _weekDayWorkHourConverter = weekDayWorkHourConverter;
        }

        public Week Convert(NewWeek restModel)
        {
            Require.IsFalse(this.ContainsDuplicatedWeekDays(restModel.WeekDays), () => new ArgumentException<NewWeek>("Contains duplicated day names"));

            return new Week(restModel.WeekDays.Select(d => this._weekDayWorkHourConverter.Convert(d)));
        }

        private bool ContainsDuplicatedWeekDays(IEnumerable<NewWeekDayWorkHours> weekDays)
        {
            // Names are grouped case-insensitively as raw strings before any parsing, so "Monday"
            // and "monday" form one group of two and fail the check.
            return weekDays.GroupBy(day => day.DayOfWeek, StringComparer.OrdinalIgnoreCase).Any(group => group.Count() > 1);
        }
    }
}
