/*
 * Normalizes a DateTime to UTC kind. Local values are converted, unspecified ones are relabelled
 * as UTC without shifting the clock value, and UTC values pass through unchanged.
 */
using System;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class DateTimeExtensions
{
    public static DateTime ToUtc(this DateTime dateTime)
    {
        return dateTime.Kind switch
        {
            DateTimeKind.Local => dateTime.ToUniversalTime(),
            DateTimeKind.Unspecified => DateTime.SpecifyKind(dateTime, DateTimeKind.Utc),
            DateTimeKind.Utc => dateTime,
            _ => throw new ArgumentOutOfRangeException(nameof(dateTime))
        };
    }
}
