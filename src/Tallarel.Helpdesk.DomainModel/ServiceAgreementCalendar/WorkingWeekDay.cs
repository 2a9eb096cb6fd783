/*
 * Holds calendar data for service agreements: free days as one-day spans, per-weekday working
 * hours, and a Week that groups those hours. FreeWorkDay and WeekDayWorkHours both read the offset
 * from SystemTime when constructed, shift times by its negation, and keep the offset in
 * ToLocalTimeOffset. When a shift crosses midnight, the weekday moves with it.
 * SplitIntoWorkingDayHour turns the stored shifted start and end into WorkingDayHour values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar
{
    public class FreeWorkDay : IEntity<Guid>
    {
        /// <summary>
        /// The offset is looked up for the given date, and both bounds subtract it from that day's
        /// midnight. With an offset of +02:00, the span runs from 22:00 the day before to 22:00 on
        /// the given day.
        /// </summary>
        public FreeWorkDay(DateTime date, string title)
        {
            var offsetToUtc = SystemTime.GetOffsetToUtc(date);
            Id = Guid.NewGuid();
            StartDate = GetFreeWorkDayInUtc(date, offsetToUtc, FreeWorkDayType.Start);
            EndDate = GetFreeWorkDayInUtc(date, offsetToUtc, FreeWorkDayType.End);
            ToLocalTimeOffset = offsetToUtc;
            Title = title;
        }

        protected FreeWorkDay()
        {
        }

        private enum FreeWorkDayType
        {
            Start,
            End
        }

        #region	Properties
        public DateTime EndDate { get; set; }
        public Guid Id { get; private set; }
        public DateTime StartDate { get; set; }
        public string Title { get; set; }
        public TimeSpan ToLocalTimeOffset { get; set; }
        #endregion

        #region Privates

        private DateTime GetFreeWorkDayInUtc(DateTime date, TimeSpan offset, FreeWorkDayType type)
        {
            switch (type)
            {
                case FreeWorkDayType.Start:
                    return date.Date
                        .Add(offset.Negate());
                // Any type other than Start uses the following midnight, so the span is always
                // exactly 24 hours long.
                default:
                    return date.Date.AddDays(1)
                        .Add(offset.Negate());
            }
        }

        #endregion
    }

    public class WeekDayWorkHours : IEntity<Guid>
    {
        /// <summary>
        /// Start and end are converted separately, so each can land on a different weekday from
        /// type and from each other.
        /// </summary>
        public WeekDayWorkHours(DayOfWeek type, TimeSpan start, TimeSpan end)
        {
            Id = Guid.NewGuid();
            // Stores the current offset, but GetWorkingDayHour reads SystemTime again rather than
            // using this stored value.
            ToLocalTimeOffset = SystemTime.GetOffsetToUtc();

            var startDayHour = GetWorkingDayHour(type, start);
            DayOfStart = startDayHour.Day;
            Start = startDayHour.Time;

            var endDayHour = GetWorkingDayHour(type, end);
            DayOfEnd = endDayHour.Day;
            End = endDayHour.Time;
        }

        protected WeekDayWorkHours()
        {
        }

        #region Properties

        public DayOfWeek DayOfEnd { get; private set; }

        public DayOfWeek DayOfStart { get; private set; }

        public TimeSpan End { get; private set; }

        public Guid Id { get; private set; }

        public TimeSpan Start { get; private set; }

        public TimeSpan ToLocalTimeOffset { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds new Start and End points on each call, keyed by their WorkingDayType.
        /// </summary>
        public Dictionary<WorkingDayType, WorkingDayHour> SplitIntoWorkingDayHour()
        {
            var start = new WorkingDayHour
            {
                Type = WorkingDayType.Start,
                Day = DayOfStart,
                Time = Start
            };
            var end = new WorkingDayHour
            {
                Type = WorkingDayType.End,
                Day = DayOfEnd,
                Time = End
            };
            return new Dictionary<WorkingDayType, WorkingDayHour>
            {
                {WorkingDayType.Start, start},
                {WorkingDayType.End, end}
            };
        }

        #endregion

        #region Privates

        /// <summary>
        /// Adds the negated offset to hour and wraps the result into a single day, moving the
        /// weekday when it wraps.
        /// </summary>
        private WorkingDayHour GetWorkingDayHour(DayOfWeek day, TimeSpan hour)
        {
            var offsetTime = SystemTime.GetOffsetToUtc()
                .Negate();
            var result = new WorkingDayHour();
            var dayOfWeek = day;
            var finalTime = hour.Add(offsetTime);
            // A negative result means the previous day. For example, 01:00 with offset +02:00
            // gives -01:00, so the day moves back one and Time becomes 24:00 - 01:00 = 23:00.
            if (finalTime < TimeSpan.Zero)
            {
                dayOfWeek = dayOfWeek.Add(-1);

                result.Time = TimeSpan.FromHours(24) - finalTime.Negate();
            }
            else if (finalTime.Days == 1)
            {
                // Reached when the shifted time is one full day or more. For example, 23:00 with
                // offset -02:00 gives 25:00, so the day moves forward one and Time becomes 01:00.
                dayOfWeek = dayOfWeek.Add(1);
                result.Time = finalTime.Add(-new TimeSpan(1, 0, 0, 0));
            }
            else
            {
                // The shifted time stays within the same day; for example, 09:00 with +02:00 gives
                // 07:00.
                result.Time = hour.Add(offsetTime);
            }

            result.Day = dayOfWeek;

            return result;
        }

        #endregion
    }

    public class Week : IEntity<Guid>
    {
        /// <summary>
        /// Chains to the parameterless constructor to get an Id, then replaces its empty list with
        /// a list built from weekDays, which must be non-null.
        /// </summary>
        public Week(IEnumerable<WeekDayWorkHours> weekDays)
            : this()
        {
            WeekDays = weekDays.ToList();
        }

        public Week()
        {
            Id = Guid.NewGuid();
            WeekDays = new List<WeekDayWorkHours>();
        }

        public Guid Id { get; private set; }

        public virtual ICollection<WeekDayWorkHours> WeekDays { get; private set; }
    }
}
