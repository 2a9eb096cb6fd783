/*
 * Formats a TimeSpan according to the format operand. Fixed numeric patterns go to FormatTime,
 * unit patterns such as "0h 0m" go to FormatLocalizedTime with unit names from the template
 * localizer, and anything else goes to TimeSpan.ToString. In both builders the first component
 * holds the whole total, so larger units fold into it.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.TimeFunctions;

internal class FormatTimeSpanFunction : ReportCustomFunctionOperatorBase
{
    /// <summary>
    /// Resource keys for the unit suffixes, which GetLocalizedTimePart looks up.
    /// </summary>
    private const string HoursUnit = "h";
    private const string MinutesUnit = "m";
    private const string SecondsUnit = "s";

    public override string Name => "FormatTimeSpan";

    public override string FunctionCategory => "Time";

    public override string Description => $"{Name}(TimeSpan? timeSpan, string format, string? culture = null).";

    public override int MaxOperandCount => 3;

    public override int MinOperandCount => 2;

    public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        if (!TimeSpan.TryParse(operands.GetValue(0)?.ToString(), out var timeSpan))
        {
            return null;
        }

        var format = operands.GetValue(1)?.ToString();
        // A missing or blank format yields null, just as an unparseable time does above.
        if (string.IsNullOrWhiteSpace(format))
        {
            return null;
        }

        var culture = operands.Length > 2 ? operands.GetValue(2)?.ToString() : null;
        // Patterns are matched exactly and case-sensitively. Any other string is used as a custom
        // TimeSpan format, which throws FormatException when it cannot be read.
        return format switch
        {
            "SS" or "MM" or "HH" or "M:ss" or "H:mm" or "MM:ss" or "HH:mm" or "H:mm:ss" or "HH:mm:ss" or "H" or "M"
                or "S" => FormatTime(timeSpan, format),
            "0s" or "0m" or "0h" or "0m 0s" or "0h 0m" or "0h 0m 0s" => FormatLocalizedTime(timeSpan, format, culture),
            _ => timeSpan.ToString(format)
        };
    }

    public override Type ResultType(params Type[] operands) => typeof(string);

    private static string FormatTime(TimeSpan timeSpan, string format)
    {
        // Only a leading component uses a total. For 1:05:07, "MM:ss" gives 65:07 and "H:mm" gives
        // 1:05.
        var seconds = format.StartsWith('S') ? (int)timeSpan.TotalSeconds : timeSpan.Seconds;
        var minutes = format.StartsWith('M') ? (int)timeSpan.TotalMinutes : timeSpan.Minutes;
        var parts = new List<string>(3);

        if (format.StartsWith("HH"))
        {
            parts.Add($"{(int)timeSpan.TotalHours:D2}");
        }
        else if (format.StartsWith('H'))
        {
            parts.Add($"{(int)timeSpan.TotalHours}");
        }

        // The minute and second checks ignore case, so "mm" and "ss" also pad to two digits.
        if (format.Contains("MM", StringComparison.OrdinalIgnoreCase))
        {
            parts.Add($"{minutes:D2}");
        }
        else if (format.Contains('M', StringComparison.OrdinalIgnoreCase))
        {
            parts.Add($"{minutes}");
        }

        if (format.Contains("SS", StringComparison.OrdinalIgnoreCase))
        {
            parts.Add($"{seconds:D2}");
        }
        else if (format.Contains('S', StringComparison.OrdinalIgnoreCase))
        {
            parts.Add($"{seconds}");
        }

        return string.Join(":", parts);
    }

    private static string FormatLocalizedTime(TimeSpan timeSpan, string format, string? culture)
    {
        // Totals apply to "0s" and to patterns starting with "0m"; hours are always the total.
        var seconds = format == "0s" ? (int)timeSpan.TotalSeconds : timeSpan.Seconds;
        var minutes = format.StartsWith("0m") ? (int)timeSpan.TotalMinutes : timeSpan.Minutes;
        var hours = (int)timeSpan.TotalHours;
        var parts = new List<string>(3);

        // Plain "0h" always shows hours, while compound patterns show them only when they are
        // non-zero.
        if (format == "0h" || (format.StartsWith("0h") && hours > 0))
        {
            parts.Add(GetLocalizedTimePart(hours, HoursUnit, 1, culture));
        }

        // Minutes show when they end the pattern, are non-zero, or follow hours. Any part after
        // the first pads to two digits, so "0h 0m 0s" at 1:00:09 gives 1, 00 and 09 with their
        // units.
        if (format.EndsWith("0m") || (format.Contains("0m") && (minutes > 0 || parts.Count > 0)))
        {
            parts.Add(GetLocalizedTimePart(minutes, MinutesUnit, parts.Count == 0 ? 1 : 2, culture));
        }


        // Seconds always show when they end the pattern, so "0m 0s" at 0:00:05 gives only 5 with
        // the seconds unit.
        if (format.EndsWith("0s"))
        {
            parts.Add(GetLocalizedTimePart(seconds, SecondsUnit, parts.Count == 0 ? 1 : 2, culture));
        }

        return string.Join(" ", parts);
    }

    private static string GetLocalizedTimePart(int value, string unit, int precision, string? culture)
    {
        var localizedUnit = string.IsNullOrWhiteSpace(culture)
            ? ReportTemplateLayoutLocalizer.Instance.Localizer.GetStringValue(unit)
            : ReportTemplateLayoutLocalizer.Instance.Localizer.GetStringValue(unit, culture);
        // Pads the number to the given width and appends the localized unit without a space.
        return value.ToString($"D{precision}") + localizedUnit;
    }
}
