/*
 * Converts DateTime values between local time, UTC and ISO 8601 round-trip text, choosing each
 * conversion from the value's Kind. It also builds an expression that measures the seconds between
 * two dates through Entity Framework's DbFunctions.DiffSeconds. The converters treat Unspecified
 * values differently: ToIsoStringAsUtc and ToLocalDate read them as UTC, while ToLocalDateInUtc
 * reads them as local time.
 */
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Utils.Time;

namespace Tallarel.Core.App.Helper.Utils
{
    public static class DateTimeExtensions
    {
        public static string ToIsoString(this DateTime dateTime)
        {
            return dateTime.ToString("O");
        }

        public static string ToIsoString(this DateTimeOffset dateTimeOffset)
        {
            return dateTimeOffset.ToString("O");
        }

        /// <summary>
        /// Local values are shifted to UTC, while Unspecified ones are only relabelled as UTC and
        /// keep their clock digits. Every branch therefore formats a Utc-kind value, so the "O"
        /// text ends in Z. For example, Local 12:00 at UTC+2 becomes 10:00:00 with Z.
        /// </summary>
        public static string ToIsoStringAsUtc(this DateTime dateTime)
        {
            switch (dateTime.Kind)
            {
                case DateTimeKind.Local:
                    return ToIsoString(dateTime.ToUniversalTime());
                case DateTimeKind.Unspecified:
                    return ToIsoString(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
                case DateTimeKind.Utc:
                    return ToIsoString(dateTime);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static DateTime ToLocalDateInUtc(this DateTime dateTime)
        {
            switch (dateTime.Kind)
            {
                case DateTimeKind.Local:
                    return dateTime.ToUniversalTime();
                case DateTimeKind.Unspecified:
                    return DateTime.SpecifyKind(dateTime, DateTimeKind.Local).ToUniversalTime();
                case DateTimeKind.Utc:
                    return dateTime;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static DateTime ToLocalDate(this DateTime dateTime)
        {
            switch (dateTime.Kind)
            {
                case DateTimeKind.Local:
                    return dateTime;
                case DateTimeKind.Unspecified:
                    return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
                case DateTimeKind.Utc:
                    return dateTime.ToLocalTime();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// AssumeUniversal reads text that carries no offset as UTC, but Parse then returns the
        /// value converted to local time, so ToUniversalTime is what gives back a Utc-kind result.
        /// </summary>
        public static DateTime ParseAsUtc(string isoDateTime)
        {
            return DateTime.Parse(isoDateTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal)
                .ToUniversalTime();
        }

        public static DateTime ToUtcDateTime(this string isoDateTime)
        {
            return ParseAsUtc(isoDateTime);
        }

	    public static bool IsPastOrPresentDate(this DateTime candidate)
	    {
		    // DateTime comparison looks only at ticks and ignores Kind, so a local-time candidate
		    // is compared as if it were UTC.
		    return candidate <= SystemTime.UtcNow;
	    }

        public static int SubtractAndTotalSeconds(this DateTime? dt1, DateTime? dt2)
        {
            if (dt1 == null || dt2 == null)
                return 0;

            // The cast to int truncates before Abs is applied, so a gap of -90.7 seconds yields
            // 90.
            return Math.Abs((int) (dt1.Value.Subtract((DateTime) dt2)).TotalSeconds);
        }

        public static Expression<Func<int>> SubtractAndTotalSeconds(Expression<Func<DateTime>> dt1, Expression<Func<DateTime>> dt2)
        {
            // Looks up the overload that takes two nullable DateTimes. The input bodies are
            // converted to DateTime? to match it, and the int? result is converted back to int,
            // giving an expression Entity Framework can turn into SQL instead of running in
            // memory.
            var diffSeconds = typeof(DbFunctions).GetMethod(nameof(DbFunctions.DiffSeconds),
                  System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,
                  null, new[] { typeof(DateTime?), typeof(DateTime?) }, null)
              ?? throw new InvalidOperationException();
            
            return Expression.Lambda<Func<int>>(Expression.Convert(Expression.Call(diffSeconds,
                Expression.Convert(dt1.Body, typeof(DateTime?)), Expression.Convert(dt2.Body, typeof(DateTime?))), typeof(int)));
        }
    }
}
