/*
 * Orders and compares points given as a weekday plus a time of day. CompareTo compares the days
 * with CompareAsCalendar and falls back to Time only when the days match, and each relational
 * operator delegates to it. Equality and hashing use Day and Time only, so Type never affects
 * comparison, equality or hashing. WorkingDayWithDate pairs such a point with a concrete date.
 */
using System;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar
{
    public class WorkingDayHour :  IComparable<WorkingDayHour>, IComparable, IEquatable<WorkingDayHour>
    {
        public DayOfWeek Day { get; set; }
        public TimeSpan Time { get; set; }

        public WorkingDayType Type { get; set; }

        /// <summary>
        /// The reference check handles the case where both sides are null. Otherwise the result
        /// comes from CompareTo returning 0, which agrees with Equals because both look only at Day
        /// and Time.
        /// </summary>
        public static bool operator ==(WorkingDayHour a, WorkingDayHour b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (b is null)
            {
                return false;
            }

            return a.CompareTo(b) == 0;
        }

        public static bool operator !=(WorkingDayHour a, WorkingDayHour b)
        {
            return !(a == b);
        }

        public static bool operator <(WorkingDayHour a, WorkingDayHour b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator <=(WorkingDayHour a, WorkingDayHour b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >(WorkingDayHour a, WorkingDayHour b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator >=(WorkingDayHour a, WorkingDayHour b)
        {
            return a.CompareTo(b) >= 0;
        }

        /// <summary>
        /// A positive day comparison returns 1, an equal day returns the time comparison, and
        /// anything else returns -1. For example, Monday 09:00 against Monday 17:00 returns
        /// Time.CompareTo's negative value.
        /// </summary>
        public int CompareTo(WorkingDayHour workDay)
        {
            if (Day.CompareAsCalendar(workDay.Day) >= 0)
            {
                return Day.CompareAsCalendar(workDay.Day) != 0 ? 1 : Time.CompareTo(workDay.Time);
            }

            return -1;
        }

        /// <summary>
        /// Any argument that is not a WorkingDayHour becomes null before it is passed on.
        /// </summary>
        public int CompareTo(object ob)
        {
            var other = ob as WorkingDayHour;

            return CompareTo(other);
        }

        public bool Equals(WorkingDayHour other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (Day != other.Day)
            {
                return false;
            }

            return Time.Equals(other.Time);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance through this overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((WorkingDayHour)obj);
        }

        /// <summary>
        /// Runs unchecked so the multiply-add wraps on overflow instead of throwing. For example,
        /// Monday (value 1) gives 11*31+1 = 342, then 342*31 = 10602 plus the Time hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 11;
                hash = (hash * 31) + Day.GetHashCode();
                hash = (hash * 31) + Time.GetHashCode();
                return hash;
            }
        }

    }

    public class WorkingDayWithDate
    {
        public DateTime Date { get; set; }
        public WorkingDayHour WorkingDayHour { get; set; }
    }
}
