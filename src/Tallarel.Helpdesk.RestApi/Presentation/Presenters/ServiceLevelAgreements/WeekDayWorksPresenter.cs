/*
 * Converts one day's SLA work hours to the REST form in local time. Start and end are each shifted
 * by the entry's local-time offset. A shift past either midnight brings the time back into one day
 * and moves the weekday by one. The two halves are merged only when they land on the same weekday;
 * otherwise presenting throws, so the REST result never spans midnight.
 */
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using WeekDayWorkHours = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.WeekDayWorkHours;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class WeekDayWorksPresenter : IPresenter<Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours, WeekDayWorkHours>
    {
        public WeekDayWorkHours Present(Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours presentable)
        {
            return UnifiedWorkHoursPresent(presentable);
        }

        /// <summary>
        /// Shifts the end time by the offset and normalizes it into one day; only End and DayOfWeek
        /// are meaningful, and Start is left at TimeSpan.MaxValue. Example: End 23:00 with offset
        /// +3h gives 26:00, whose Days is 1, so End becomes 02:00 on the following weekday.
        /// </summary>
        private WeekDayWorkHours GetEndDayOfWeekWithOffset(Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours presentable)
        {
            int dayIndexOffset;
            var dayStartTime = TimeSpan.MaxValue;
            var dayEndTime = TimeSpan.MaxValue;

            var endWorkHoursInLocalWithOffset =
                presentable.End.Add(presentable.ToLocalTimeOffset);

            // Days is truncated toward zero, so only results of 24h or more land here; a negative
            // result such as -0:30 has Days 0 and goes to the next branch.
            if (endWorkHoursInLocalWithOffset.Days > 0)
            {
                dayIndexOffset = 1;
                dayEndTime = endWorkHoursInLocalWithOffset.Add(new TimeSpan(1, 0, 0, 0).Negate());
            }
            else if (endWorkHoursInLocalWithOffset < TimeSpan.Zero)
            {
                dayIndexOffset = -1;
                dayEndTime = endWorkHoursInLocalWithOffset.Add(TimeSpan.FromHours(24));
            }
            else
            {
                dayIndexOffset = 0;
                dayEndTime = endWorkHoursInLocalWithOffset;
            }

            var presentedValue = presentable.DayOfEnd.Add(dayIndexOffset);

            return new WeekDayWorkHours
            {
                Id = presentable.Id,
                DayOfWeek = presentedValue.ToString(),
                Start = dayStartTime,
                End = dayEndTime
            };
        }

        /// <summary>
        /// Mirrors the end helper for the start time; only Start and DayOfWeek are meaningful, and
        /// End stays TimeSpan.MaxValue. Example: Start 01:00 with offset -2h gives -01:00, so Start
        /// becomes 23:00 on the previous weekday.
        /// </summary>
        private WeekDayWorkHours GetStartDayOfWeekWithOffset(Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours presentable)
        {
            int dayIndexOffset;

            var dayStartTime = TimeSpan.MaxValue;
            var dayEndTime = TimeSpan.MaxValue;

            var startWorkHoursInLocalWithOffset =
                presentable.Start.Add(presentable.ToLocalTimeOffset);

            if (startWorkHoursInLocalWithOffset.Days > 0)
            {
                dayIndexOffset = 1;
                dayStartTime = startWorkHoursInLocalWithOffset.Add(new TimeSpan(1, 0, 0, 0).Negate());
            }
            else if (startWorkHoursInLocalWithOffset < TimeSpan.Zero)
            {
                dayIndexOffset = -1;
                dayStartTime = startWorkHoursInLocalWithOffset.Add(TimeSpan.FromHours(24));
            }
            else
            {
                dayIndexOffset = 0;
                dayStartTime = startWorkHoursInLocalWithOffset;
            }

            var presentedValue = presentable.DayOfStart.Add(dayIndexOffset);

            return new WeekDayWorkHours
            {
                Id = presentable.Id,
                DayOfWeek = presentedValue.ToString(),
                Start = dayStartTime,
                End = dayEndTime
            };
        }

        private WeekDayWorkHours UnifiedWorkHoursPresent(Helpdesk.DomainModel.ServiceAgreementCalendar.WeekDayWorkHours forPresent)
        {
            var startDayWithOffset = GetStartDayOfWeekWithOffset(forPresent);
            var endDayWithOffset = GetEndDayOfWeekWithOffset(forPresent);

            // Weekdays are compared by their string form. Example: 08:00–17:00 with offset +8h
            // becomes 16:00 on the same day but 01:00 on the next, so the entry is rejected.
            if (startDayWithOffset.DayOfWeek == endDayWithOffset.DayOfWeek && startDayWithOffset.Start != TimeSpan.MaxValue && endDayWithOffset.End != TimeSpan.MaxValue)
            {
                return new WeekDayWorkHours
                {
                    Id = forPresent.Id,
                    DayOfWeek = startDayWithOffset.DayOfWeek,
                    Start = startDayWithOffset.Start,
                    End = endDayWithOffset.End,
                };
            }

            throw new Exception("WeekDayWorkHours has not valid definition.");
        }
    }
}
