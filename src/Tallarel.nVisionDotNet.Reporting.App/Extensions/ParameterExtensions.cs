/*
 * Converts incoming report parameter values into snapshots fixed at one reference timestamp, and
 * checks parameter lists against the parameters a layout declares. ToSnapshot branches first on
 * single or multi mode and then on value type. Only single DateTime and date-range values are
 * resolved, turning modes such as Now, Today or Last7Days into concrete instants through the local
 * time zone and UTC conversion. The two ILayoutService extensions read a layout's parameter
 * definitions through GetLayoutParameters, either to compare two layouts or to reject supplied
 * values whose key, mode or type does not match.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using ApplicationException = Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions.ApplicationRuleException;
using ArgumentNullException = System.ArgumentNullException;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions;

public static class ParameterExtensions
{
    /// <summary>
    /// Dispatches on the runtime DTO type and passes the same timestamp down, so Now, Today and
    /// preset ranges within one parameter share one reference instant. Any DTO subtype other than
    /// the single and multi classes throws ArgumentOutOfRangeException carrying its Mode.
    /// </summary>
    public static ReportParameterSnapshot ToSnapshot(
        this ReportParameterDto parameter,
        DateTime timestamp)
    {
        return parameter switch
        {
            SingleValueReportParameterDto singleValue => new SingleValueReportParameterSnapshot
                { Key = singleValue.Key, Data = SingleValueSnapshot(singleValue.Data, timestamp) },
            MultiValueReportParameterDto multiValue => new MultiValueReportParameterSnapshot
                { Key = multiValue.Key, Data = MultiValueSnapshot(multiValue.Data, timestamp) },
            _ => throw new ArgumentOutOfRangeException(nameof(parameter), parameter.Mode, "Unsupported report parameter mode.")
        };
    }

    /// <summary>
    /// Resolves single parameter values into their canonical snapshot form.
    /// DateTime values are resolved from their value mode, while date range values are resolved separately below.
    /// </summary>
    private static ParameterSingleValueSnapshot SingleValueSnapshot(ParameterSingleValue parameter, DateTime timestamp)
    {
        // Apart from the two date cases, each branch copies Value and NullValue unchanged into the
        // matching snapshot type.
        return parameter switch
        {
            ParameterSingleStringValue x => new ParameterSingleStringValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleDateTimeValue x => ResolveSingleDateTimeValue(x, timestamp),
            ParameterSingleDateTimeRangeValue x => ResolveSingleDateOnlyValue(x, timestamp),
            ParameterSingleTimeSpanValue x => new ParameterSingleTimeSpanValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleInt32Value x => new ParameterSingleInt32ValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleInt64Value x => new ParameterSingleInt64ValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleFloatValue x => new ParameterSingleFloatValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleDoubleValue x => new ParameterSingleDoubleValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleDecimalValue x => new ParameterSingleDecimalValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleBoolValue x => new ParameterSingleBoolValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            ParameterSingleGuidValue x => new ParameterSingleGuidValueSnapshot { Value = x.Value, NullValue = x.NullValue },
            _ => throw new ArgumentOutOfRangeException(nameof(parameter), parameter.Type, "Unsupported single report parameter value type.")
        };
    }

    /// <summary>
    /// Resolves multi parameter values into their canonical snapshot form.
    /// Missing value arrays are replaced with empty arrays.
    /// </summary>
    private static ParameterMultiValueSnapshot MultiValueSnapshot(ParameterMultiValue parameter, DateTime timestamp)
    {
        // The timestamp is not read here: multi DateTime and DateTimeRange arrays are copied as
        // given, with no mode resolution as on the single side.
        return parameter switch
        {
            ParameterMultiStringValue x => new ParameterMultiStringValueSnapshot { Value = x.Value ?? Array.Empty<string>() },
            ParameterMultiDateTimeValue x => new ParameterMultiDateTimeValueSnapshot { Value = x.Value ?? Array.Empty<DateTime>() },
            ParameterMultiDateTimeRangeValue x => new ParameterMultiDateTimeRangeValueSnapshot { Value = x.Value ?? Array.Empty<global::Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values.ParameterMultiDateTimeRangeValue.DateTimeRange>() },
            ParameterMultiTimeSpanValue x => new ParameterMultiTimeSpanValueSnapshot { Value = x.Value ?? Array.Empty<TimeSpan>() },
            ParameterMultiInt32Value x => new ParameterMultiInt32ValueSnapshot { Value = x.Value ?? Array.Empty<int>() },
            ParameterMultiInt64Value x => new ParameterMultiInt64ValueSnapshot { Value = x.Value ?? Array.Empty<long>() },
            ParameterMultiFloatValue x => new ParameterMultiFloatValueSnapshot { Value = x.Value ?? Array.Empty<float>() },
            ParameterMultiDoubleValue x => new ParameterMultiDoubleValueSnapshot { Value = x.Value ?? Array.Empty<double>() },
            ParameterMultiDecimalValue x => new ParameterMultiDecimalValueSnapshot { Value = x.Value ?? Array.Empty<decimal>() },
            ParameterMultiBoolValue x => new ParameterMultiBoolValueSnapshot { Value = x.Value ?? Array.Empty<bool>() },
            ParameterMultiGuidValue x => new ParameterMultiGuidValueSnapshot { Value = x.Value ?? Array.Empty<Guid>() },
            _ => throw new ArgumentOutOfRangeException(nameof(parameter), parameter.Type, "Unsupported multi report parameter value type.")
        };
    }

    /// <summary>
    /// Null mode returns a null snapshot before the switch. Now keeps the timestamp as passed, and
    /// Today keeps its date part with the same Kind, so a UTC timestamp yields UTC midnight rather
    /// than local midnight.
    /// </summary>
    private static ParameterSingleDateTimeValueSnapshot ResolveSingleDateTimeValue(
        ParameterSingleDateTimeValue value,
        DateTime timestamp)
    {
        if (value.ValueMode == DateTimeValueMode.Null)
        {
            return new ParameterSingleDateTimeValueSnapshot { Value = null, NullValue = true };
        }

        DateTime? resolved = value.ValueMode switch
        {
            DateTimeValueMode.Value => value.Value,
            DateTimeValueMode.Now => timestamp,
            DateTimeValueMode.Today => timestamp.Date,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value.ValueMode, "Unsupported date time value mode.")
        };

        // Only Value mode can yield null here, because timestamp is non-nullable. In that case the
        // snapshot takes DateTime.UtcNow at call time instead of the supplied timestamp.
        return new ParameterSingleDateTimeValueSnapshot { Value = resolved ?? DateTime.UtcNow, NullValue = false };
    }

    /// <summary>
    /// NullValue is true only in Null mode; every other mode produces non-null From and To.
    /// </summary>
    private static ParameterSingleDateTimeRangeValueSnapshot ResolveSingleDateOnlyValue(
        ParameterSingleDateTimeRangeValue value,
        DateTime timestamp)
    {
        if (value.ValueMode == DateRangeValueMode.Null)
        {
            return new ParameterSingleDateTimeRangeValueSnapshot { From = null, To = null, NullValue = true };
        }

        // Value uses the stored range as is and DateRange resolves a relative definition. Every
        // remaining mode is treated as a named preset, and a mode the preset resolver does not
        // know throws there.
        var range = value.ValueMode switch
        {
            DateRangeValueMode.Value => value.Value,
            DateRangeValueMode.DateRange => ResolveDateTimeRange(value.DateRange, timestamp),
            _ => ResolveDateTimeRange(value.ValueMode, timestamp)
        };

        // A missing stored range, or a missing From or To within it, falls back to DateTime.UtcNow
        // separately for each end, so a half-filled range gets the current instant on its empty
        // side.
        return new ParameterSingleDateTimeRangeValueSnapshot
        {
            From = range?.From ?? DateTime.UtcNow,
            To = range?.To ?? DateTime.UtcNow,
            NullValue = false
        };
    }

    /// <summary>
    /// Turns a preset into instants: From is local midnight of the first day expressed in UTC, and
    /// To depends on the preset through ToEndOfRange.
    /// </summary>
    private static global::Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values.ParameterMultiDateTimeRangeValue.DateTimeRange ResolveDateTimeRange(
        DateRangeValueMode valueMode,
        DateTime timestamp)
    {
        var range = ResolveDateOnlyRange(valueMode, timestamp);
        return new global::Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values.ParameterMultiDateTimeRangeValue.DateTimeRange(ToUtcStartOfDay(range[0]), ToEndOfRange(valueMode, range[1], timestamp));
    }

    /// <summary>
    /// Both ends are start-of-day, so To is midnight at the beginning of the last day, not its end.
    /// With PeriodInDays 7 and local day d, the range runs from d at 00:00 to d+7 at 00:00, both
    /// converted to UTC.
    /// </summary>
    private static global::Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values.ParameterMultiDateTimeRangeValue.DateTimeRange ResolveDateTimeRange(
        DateRangeDefinition dateRange,
        DateTime timestamp)
    {
        var range = ResolveDateOnlyRange(dateRange, timestamp);
        return new global::Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values.ParameterMultiDateTimeRangeValue.DateTimeRange(ToUtcStartOfDay(range[0]), ToUtcStartOfDay(range[1]));
    }

    private static DateOnly[] ResolveDateOnlyRange(DateRangeValueMode valueMode, DateTime timestamp)
    {
        // Today comes from the local calendar, so near midnight a UTC timestamp can fall on a
        // different day than its UTC date.
        var today = DateOnly.FromDateTime(ToLocalTime(timestamp));

        // Every range includes both end days. Last7Days is today minus 6 through today, which is
        // seven days, and CurrentMonth runs from the 1st to today.
        return valueMode switch
        {
            DateRangeValueMode.Today => [today, today],
            DateRangeValueMode.Yesterday => [today.AddDays(-1), today.AddDays(-1)],
            DateRangeValueMode.Last7Days => [today.AddDays(-6), today],
            DateRangeValueMode.Last14Days => [today.AddDays(-13), today],
            DateRangeValueMode.Last30Days => [today.AddDays(-29), today],
            DateRangeValueMode.CurrentMonth => [new DateOnly(today.Year, today.Month, 1), today],
            DateRangeValueMode.PreviousMonth => ResolvePreviousMonthRange(today),
            _ => throw new ArgumentOutOfRangeException(nameof(valueMode), valueMode, "Unsupported date range value mode.")
        };
    }

    private static DateOnly[] ResolveDateOnlyRange(DateRangeDefinition dateRange, DateTime timestamp)
    {
        // Throws ArgumentNullException when the mode is DateRange but no definition was supplied.
        ArgumentNullException.ThrowIfNull(dateRange);

        var today = DateOnly.FromDateTime(ToLocalTime(timestamp));
        // The end is today plus PeriodInDays. A negative period puts the end before the start, and
        // nothing reorders them.
        return [today, today.AddDays(dateRange.PeriodInDays)];
    }

    /// <summary>
    /// Stepping back one day from the 1st of the current month lands on the previous month's last
    /// day, whatever its length. In January, AddDays crosses into December of the prior year.
    /// </summary>
    private static DateOnly[] ResolvePreviousMonthRange(DateOnly today)
    {
        var currentMonthStart = new DateOnly(today.Year, today.Month, 1);
        var previousMonthEnd = currentMonthStart.AddDays(-1);
        var previousMonthStart = new DateOnly(previousMonthEnd.Year, previousMonthEnd.Month, 1);
        return [previousMonthStart, previousMonthEnd];
    }

    /// <summary>
    /// Reads the date as a local wall-clock midnight, Unspecified in kind so ConvertTimeToUtc
    /// accepts it with TimeZoneInfo.Local, and returns the UTC instant. Where local midnight falls
    /// in a daylight-saving gap, ConvertTimeToUtc throws ArgumentException.
    /// </summary>
    private static DateTime ToUtcStartOfDay(DateOnly value)
    {
        return TimeZoneInfo.ConvertTimeToUtc(
            value.ToDateTime(TimeOnly.MinValue, DateTimeKind.Unspecified),
            TimeZoneInfo.Local);
    }

    /// <summary>
    /// TimeOnly.MaxValue is 23:59:59.9999999, so the result is the last tick of the local day, in
    /// UTC.
    /// </summary>
    private static DateTime ToUtcEndOfDay(DateOnly value)
    {
        return TimeZoneInfo.ConvertTimeToUtc(
            value.ToDateTime(TimeOnly.MaxValue, DateTimeKind.Unspecified),
            TimeZoneInfo.Local);
    }

    /// <summary>
    /// Yesterday and PreviousMonth end at the close of their last day. The other presets end on
    /// today, so they stop at the reference timestamp itself, returned without UTC conversion.
    /// </summary>
    private static DateTime ToEndOfRange(DateRangeValueMode valueMode, DateOnly endDate, DateTime timestamp)
    {
        return valueMode is DateRangeValueMode.Yesterday or DateRangeValueMode.PreviousMonth
            ? ToUtcEndOfDay(endDate)
            : timestamp;
    }

    /// <summary>
    /// Unspecified and Local timestamps are taken as already local and returned unchanged; only UTC
    /// ones are shifted.
    /// </summary>
    private static DateTime ToLocalTime(DateTime timestamp)
    {
        return timestamp.Kind == DateTimeKind.Utc
            ? TimeZoneInfo.ConvertTimeFromUtc(timestamp, TimeZoneInfo.Local)
            : timestamp;
    }

    /// <summary>
    /// Both lists are sorted by key, so declaration order alone does not count as a change. The
    /// comparison then uses the parameter type's default equality element by element, and a
    /// difference in count also returns true.
    /// </summary>
    public static bool HasSchemaChanged(this ILayoutService layoutService, byte[] oldLayout, byte[] newLayout)
    {
        var oldParams = layoutService.GetLayoutParameters(oldLayout).ToArray().OrderBy(x => x.Key);
        var newParams = layoutService.GetLayoutParameters(newLayout).ToArray().OrderBy(x => x.Key);
        return !oldParams.SequenceEqual(newParams);
    }

    /// <summary>
    /// Validates run-time parameter values against the template parameter schema.
    /// Empty parameter values are accepted only when the template allows nullable/omitted arguments.
    /// </summary>
    public static void ValidateParameters(this ILayoutService layoutService, byte[] layoutData, ReportParameterDto[] parameterValues)
    {
        // Read once and reused by the empty-input check, the key lookup and the missing-parameter
        // scan.
        var layoutParameters = layoutService.GetLayoutParameters(layoutData).ToArray();
        // A null or empty list passes only if every template parameter allows null, so a template
        // with no parameters accepts it.
        if (parameterValues is null || parameterValues.Length == 0)
        {
            if (layoutParameters.Any(x => !x.AllowNull))
            {
                // ApplicationException here is the alias for ApplicationRuleException, so callers
                // see that type with ParameterValuesInvalid for every rule failure in this method.
                throw new ApplicationException(ErrorCode.ParameterValuesInvalid, "Parameter values are required.");
            }

            return;
        }

        // ToDictionary throws ArgumentException if the layout declares the same key twice.
        var definitions = layoutParameters.ToDictionary(x => x.Key);
        // A template parameter that does not allow null must be supplied, as with an empty array.
        var missing = layoutParameters.FirstOrDefault(x => !x.AllowNull && parameterValues.All(p => p.Key != x.Key));
        if (missing is not null)
        {
            throw new ApplicationException(ErrorCode.ParameterValuesInvalid, $"Parameter '{missing.Key}' is required.");
        }

        // Duplicate supplied keys are not rejected; each occurrence is checked on its own.
        foreach (var parameter in parameterValues)
        {
            // Supplied parameters are checked one by one.
            if (!definitions.TryGetValue(parameter.Key, out var definition))
            {
                throw new ApplicationException(ErrorCode.ParameterValuesInvalid, $"Parameter '{parameter.Key}' not found in the template.");
            }

            var isMulti = parameter is MultiValueReportParameterDto;
            // MultiValue on the definition must match the DTO subtype. The message names both
            // sides, for example "Expected multi, got single".
            if (isMulti != definition.MultiValue)
            {
                throw new ApplicationException(ErrorCode.ParameterValuesInvalid, $"Parameter '{parameter.Key}' mode mismatch. Expected {(definition.MultiValue ? "multi" : "single")}, got {(isMulti ? "multi" : "single")}.");
            }

            // Type is compared on the inner value, so a value of the wrong type fails even when
            // key and mode match.
            var actualType = parameter switch
            {
                SingleValueReportParameterDto x => x.Data.Type,
                MultiValueReportParameterDto x => x.Data.Type,
                _ => throw new ArgumentOutOfRangeException(nameof(parameter), parameter.Mode, "Unsupported report parameter mode.")
            };
            if (actualType != definition.Type)
            {
                throw new ApplicationException(ErrorCode.ParameterValuesInvalid, $"Parameter '{parameter.Key}' type mismatch. Expected {definition.Type}, got {actualType}.");
            }
        }
    }
}
