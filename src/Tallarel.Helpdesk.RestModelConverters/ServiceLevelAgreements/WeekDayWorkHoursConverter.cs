using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    /// <summary>
    /// Parses one day's working hours and requires a non-empty span that ends no later than the
    /// configured maximum.
    /// </summary>
    public class WeekDayWorkHoursConverter : IRestModelConverter<NewWeekDayWorkHours, WeekDayWorkHours>
    {
        private readonly IServiceLevelAgreementConfig _config;

        public WeekDayWorkHoursConverter(IServiceLevelAgreementConfig config)
        {
            this._config = config;
        }

        public WeekDayWorkHours Convert(NewWeekDayWorkHours restModel)
        {
            DayOfWeek day;
            // Day names parse ignoring case; numeric strings would also parse as an enum value.
            Require.IsTrue(Enum.TryParse(restModel.DayOfWeek, ignoreCase: true, out day), () => new ArgumentException<NewWeekDayWorkHours>("Rest model does not contain valid day of week"));

            // Both times are cut down to hours, minutes and seconds, dropping fractions; the end keeps its days.
            var start = this.Parse(restModel.Start);
            var end = this.Parse(restModel.End).Add(TimeSpan.FromDays(restModel.End.Days));

            // Equal times are rejected first so they get their own message; the next check then
            // only catches start after end.
            Require.IsFalse(TimeSpan.Compare(start, end) == 0, () => new ArgumentException<NewWeekDayWorkHours>("Prohibited: Start and End is the same"));

            Require.IsTrue(TimeSpan.Compare(end, start) == 1, () => new ArgumentException<NewWeekDayWorkHours>("Start hour is greater than end hour"));

            Require.IsTrue(start < end, () => new ArgumentException<TimeSpan>($"End time have to be grater than start"));

            // The end bound is compared with its whole days kept, so a time of a whole day or more
            // is checked in full.
            Require.IsTrue(end <= this._config.MaxWorkDayTimeSpan, () => new ArgumentException<TimeSpan>($"Max working time is 24 hours"));
            return new WeekDayWorkHours(day, start, end);
        }

        /// <summary>
        /// Example: 1.02:30:15.500 becomes 02:30:15.
        /// </summary>
        private TimeSpan Parse(TimeSpan candidate)
        {
            return new TimeSpan(candidate.Hours, candidate.Minutes, candidate.Seconds);
        }
    }
}
