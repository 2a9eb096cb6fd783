/*
 * Supplies a culture, a time zone and a current UTC time, all as read-only properties.
 */
using System;
using System.Globalization;

namespace Tallarel.Core.Domain;

public interface ITimeContext
{
    CultureInfo Culture { get; }
    TimeZoneInfo TimeZone { get; }
    DateTime UtcNow { get; }
}
