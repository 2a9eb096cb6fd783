/*
 * Formats DateTime and DateTimeOffset values as round-trip ISO 8601 text and parses such text back
 * into UTC DateTime values; UTC formatting normalizes the Kind first.
 */
using System;
using System.Globalization;

namespace Tallarel.DateTimeEx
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

		public static string ToIsoStringAsUtc(this DateTime dateTime)
		{
			switch (dateTime.Kind)
			{
				case DateTimeKind.Local:
					return dateTime.ToUniversalTime().ToIsoString();
				case DateTimeKind.Unspecified:
					// Relabels Unspecified values as UTC without shifting the clock time; only
					// Local values are converted.
					return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToIsoString();
				case DateTimeKind.Utc:
					return dateTime.ToIsoString();
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public static DateTime ParseAsUtc(string isoDateTime)
		{
			// AssumeUniversal treats offset-less strings as UTC, but Parse returns local time, so
			// ToUniversalTime converts back.
			return DateTime.Parse(isoDateTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal).ToUniversalTime();
		}

		public static DateTime ToUtcDateTime(this string isoDateTime)
		{
			return ParseAsUtc(isoDateTime);
		}
	}
}
