/*
 * Tests how SLA working hours move between local time and UTC, with SystemTime.UtcOffSet as the
 * local offset. WeekDayWorkHours converts a local day and times to UTC when it is constructed, and
 * WeekDayWorksPresenter converts them back for display. The scheduler plans the next start from
 * the UTC values, and WorkingDayHour compares moments within a Monday-first week.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Working hours of an SLA are kept as UTC weekday and time, shown back in local time, and
    /// compared in calendar order.
    /// </summary>
    public class ServiceLevelCalendarTests : IDisposable
    {
        public void Dispose() => SystemTime.ResetNowToUtcDate();

        [Fact]
        public void LocalWorkingHours_AreStoredInUtc_RollingTheWeekdayAcrossMidnight()
        {
            // With local time two hours ahead, Monday 01:00 is Sunday 23:00 UTC and Monday 17:00
            // is Monday 15:00 UTC, so start and end fall on different UTC days.
            SystemTime.UtcOffSet = TimeSpan.FromHours(2);
            var monday = new WeekDayWorkHours(DayOfWeek.Monday, TimeSpan.FromHours(1), TimeSpan.FromHours(17));
            Assert.Equal((DayOfWeek.Sunday, TimeSpan.FromHours(23)), (monday.DayOfStart, monday.Start));
            Assert.Equal((DayOfWeek.Monday, TimeSpan.FromHours(15)), (monday.DayOfEnd, monday.End));

            SystemTime.UtcOffSet = TimeSpan.FromHours(-3);
            // With local time three hours behind, Sunday 22:00 local plus 3 hours is Monday 01:00
            // UTC.
            var sunday = new WeekDayWorkHours(DayOfWeek.Sunday, TimeSpan.FromHours(22), TimeSpan.FromHours(23));
            Assert.Equal((DayOfWeek.Monday, TimeSpan.FromHours(1)), (sunday.DayOfStart, sunday.Start));
        }

        [Fact]
        public void WorkingHours_AreShownInLocalTime_WhenTheirUtcEndFallsOnTheNextDay()
        {
            SystemTime.UtcOffSet = TimeSpan.FromHours(-3);
            // In UTC this runs from Monday 23:00 to Tuesday 02:30, crossing midnight.
            var monday = new WeekDayWorkHours(DayOfWeek.Monday, TimeSpan.FromHours(20), TimeSpan.Parse("23:30"));

            var shown = new WeekDayWorksPresenter().Present(monday);

            // The presenter restores the local day and times, even though the end's UTC day is
            // Tuesday.
            Assert.Equal(("Monday", TimeSpan.FromHours(20), TimeSpan.Parse("23:30")), (shown.DayOfWeek, shown.Start, shown.End));
        }

        [Fact]
        public void WorkingHoursStartingAtUtcMidnight_AreScheduledForTheirNextStart()
        {
            SystemTime.UtcOffSet = TimeSpan.Zero;
            var planned = new List<DateTime>();
            // The fake scheduler service records the second argument of each ScheduleSimpleJob
            // call, which is the planned run time.
            var scheduler = new WeekDayWorkHoursScheduler(HandlerTests.Fake.Of<IDBSchedulerService>(
                ("ScheduleSimpleJob", call => { planned.Add((DateTime)call.Arguments[1]); return null; })));
            var monday = new WeekDayWorkHours(DayOfWeek.Monday, TimeSpan.Zero, TimeSpan.FromHours(8));
            var metric = new Metric(60, TimeResolveType.FirstRespond, false, true, new Week(new[] { monday }), new List<MetricCondition>());

            // From Wednesday 10:00, the next Monday 00:00 lies five days ahead, and that single
            // moment is planned.
            scheduler.AddStartTrigger(metric, monday, new DateTime(2026, 12, 16, 10, 0, 0, DateTimeKind.Utc));

            Assert.Equal(new[] { new DateTime(2026, 12, 21) }, planned);
        }

        [Fact]
        public void WorkingDayHours_AreOrderedMondayFirst_ThenByTime()
        {
            var sundayMorning = new WorkingDayHour { Day = DayOfWeek.Sunday, Time = TimeSpan.FromHours(8) };
            var saturdayEvening = new WorkingDayHour { Day = DayOfWeek.Saturday, Time = TimeSpan.FromHours(20) };
            var mondayNoon = new WorkingDayHour { Day = DayOfWeek.Monday, Time = TimeSpan.FromHours(12) };
            var mondayMorning = new WorkingDayHour { Day = DayOfWeek.Monday, Time = TimeSpan.FromHours(8) };

            // Sunday ranks after Saturday, so the week runs Monday to Sunday; within a day, the
            // earlier time ranks first.
            Assert.True(sundayMorning > saturdayEvening);
            Assert.True(mondayMorning < mondayNoon);
            Assert.True(mondayNoon < saturdayEvening);
        }
    }
}
