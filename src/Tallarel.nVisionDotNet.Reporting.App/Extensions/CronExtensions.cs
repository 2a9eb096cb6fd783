/*
 * Translates between five-field cron strings and ReportFrequencyDto, which describes a daily,
 * weekly or monthly run at a fixed time, and finds the next run of a cron string.
 * ToReportFrequencyDto accepts only the narrow patterns that ToCronExpression writes, so a DTO
 * written and read back keeps its frequency, time and day. Both directions share the
 * LastDayOfMonthField token. Reading falls back to a default on bad input, while writing throws.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Cronos;
using Microsoft.Extensions.Logging;
using System.Globalization;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions;

public static class CronExtensions
{
    private const string LastDayOfMonthField = "L";

    public static ReportFrequencyDto ToReportFrequencyDto(this string cronExpression, ILogger logger)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(cronExpression))
            {
                throw new ArgumentException("Cron expression cannot be empty.", nameof(cronExpression));
            }
            // Cronos checks the full syntax first. The parsed result is discarded, and only the
            // split fields below are used.
            CronExpression.Parse(cronExpression);
            var fields = cronExpression.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length != 5)
            {
                throw new NotSupportedException($"Only standard 5-field cron expressions are supported. Got {fields.Length} fields.");
            }
            var minuteStr = fields[0];
            var hourStr = fields[1];
            var dayOfMonthStr = fields[2];
            var monthStr = fields[3];
            var dayOfWeekStr = fields[4];
            if (monthStr != "*")
            {
                throw new NotSupportedException("Month-specific schedules are not supported.");
            }
            if (!int.TryParse(minuteStr, out var minute))
            {
                throw new NotSupportedException($"Unsupported minute field: '{minuteStr}'");
            }
            if (!int.TryParse(hourStr, out var hour))
            {
                throw new NotSupportedException($"Unsupported hour field: '{hourStr}'");
            }
            var timeOfDay = new TimeOnly(hour, minute);
            var hasDayOfMonth = dayOfMonthStr != "*";
            var hasDayOfWeek = dayOfWeekStr != "*";
            // The DTO holds only one day selector, so an expression that sets both goes to the
            // fallback.
            if (hasDayOfMonth && hasDayOfWeek)
            {
                throw new NotSupportedException("Cannot specify both day-of-month and day-of-week.");
            }
            if (hasDayOfMonth && dayOfMonthStr == LastDayOfMonthField)
            {
                return new ReportFrequencyDto
                {
                    Frequency = ReportScheduleFrequency.Monthly,
                    TimeOfDay = timeOfDay,
                    IsLastDayOfMonth = true,
                };
            }
            else if (hasDayOfMonth)
            {
                if (!int.TryParse(dayOfMonthStr, out var dayOfMonth))
                {
                    throw new NotSupportedException($"Unsupported day-of-month field: '{dayOfMonthStr}'");
                }
                return new ReportFrequencyDto
                {
                    Frequency = ReportScheduleFrequency.Monthly,
                    TimeOfDay = timeOfDay,
                    DayOfMonth = dayOfMonth,
                };
            }
            else if (hasDayOfWeek)
            {
                // The cron number is cast directly to ScheduleDayOfWeek, and ToCronExpression
                // writes it back with the reverse int cast, so the two stay in step.
                if (!int.TryParse(dayOfWeekStr, out var dayOfWeek))
                {
                    throw new NotSupportedException($"Unsupported day-of-week field: '{dayOfWeekStr}'");
                }
                return new ReportFrequencyDto
                {
                    Frequency = ReportScheduleFrequency.Weekly,
                    TimeOfDay = timeOfDay,
                    DayOfWeek = (ScheduleDayOfWeek)dayOfWeek,
                };
            }
            else
            {
                return new ReportFrequencyDto
                {
                    Frequency = ReportScheduleFrequency.Daily,
                    TimeOfDay = timeOfDay,
                };
            }
        }
        catch (Exception ex)
        {
            // When logger is null, the warning is skipped but the fallback is still returned.
            logger?.LogWarning(ex, "Incorrect cron expression: {cronExpression}", cronExpression);
            return new ReportFrequencyDto
            {
                Frequency = ReportScheduleFrequency.Daily,
                TimeOfDay = new TimeOnly(8, 0),
            };
        }
    }

    /// <summary>
    /// Builds "minute hour day-of-month month day-of-week". For example, Weekly at 09:00 with day
    /// value 1 gives "0 9 * * 1". Missing day data or an unknown Frequency throws, and nothing is
    /// caught here.
    /// </summary>
    public static string ToCronExpression(this ReportFrequencyDto dto)
    {
        var minute = dto.TimeOfDay.Minute;
        var hour = dto.TimeOfDay.Hour;

        var cronExpression = dto.Frequency switch
        {
            ReportScheduleFrequency.Daily =>
                $"{minute} {hour} * * *",
            ReportScheduleFrequency.Weekly =>
                $"{minute} {hour} * * {((int?)dto.DayOfWeek ?? throw new ArgumentException("DayOfWeek required for weekly frequency."))}",
            ReportScheduleFrequency.Monthly =>
                $"{minute} {hour} {ToDayOfMonthField(dto)} * *",
            _ =>
                throw new ArgumentOutOfRangeException(nameof(dto.Frequency)),
        };
        // Parsing the built string makes an out-of-range value, such as a DayOfMonth of 32, fail
        // here rather than be returned.
        _ = CronExpression.Parse(cronExpression);
        return cronExpression;
    }

    /// <summary>
    /// Returns "L" when only IsLastDayOfMonth is set, or otherwise the invariant-culture day
    /// number. Setting both or neither throws ArgumentException.
    /// </summary>
    private static string ToDayOfMonthField(ReportFrequencyDto dto)
    {
        if (dto.IsLastDayOfMonth)
        {
            if (dto.DayOfMonth is not null)
            {
                throw new ArgumentException("Cannot specify both DayOfMonth and IsLastDayOfMonth for monthly frequency.");
            }
            return LastDayOfMonthField;
        }
        return (dto.DayOfMonth?.ToString(CultureInfo.InvariantCulture))
            ?? throw new ArgumentException("DayOfMonth or IsLastDayOfMonth required for monthly frequency.");
    }

    /// <summary>
    /// The cron fields are read as local server time through TimeZoneInfo.Local, and Cronos returns
    /// the occurrence in UTC. With inclusive true, a matching fromUtc is itself returned. Null
    /// means there is no further occurrence.
    /// </summary>
    public static DateTime? GetNextOccurrence(this string cron, DateTime fromUtc, bool inclusive)
    {
        return CronExpression.Parse(cron).GetNextOccurrence(fromUtc.ToUtc(), TimeZoneInfo.Local, inclusive);
    }
}
