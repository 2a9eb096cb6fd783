/*
 * Provides a report function and a shared static helper for converting frequencies between Hz,
 * kHz, MHz and GHz with decimal factors. FormatFrequencyFunction reuses both the factor table and
 * ConvertFrequency, so changing a key or factor here also changes its formatting.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.FrequencyFunctions;

internal class ConvertFrequencyFunction : ReportCustomFunctionOperatorBase
{
    /// <summary>
    /// Hertz per unit, as doubles. Keys are case-sensitive, so "khz" is rejected as unsupported.
    /// </summary>
    public static readonly Dictionary<string, double> FrequencyFactors = new()
    {
        { "Hz", 1 },
        { "kHz", 1000 },
        { "MHz", 1000 * 1000 },
        { "GHz", 1000 * 1000 * 1000 }
    };

    public override string Name => "ConvertFrequency";

    public override string FunctionCategory => "Frequency";

    public override string Description => $"{Name}(double? frequency, string fromUnit, string toUnit). Frequency conversion for units: [{string.Join(", ", FrequencyFactors.Keys)}]";

    public override int MaxOperandCount => 3;

    public override int MinOperandCount => 3;

    public override bool IsValidOperandCount(int count) => count == 3;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public static double ConvertFrequency(double frequency, string fromUnit, string toUnit)
    {
        if (!FrequencyFactors.ContainsKey(fromUnit) || !FrequencyFactors.ContainsKey(toUnit))
        {
            throw new ArgumentException("Unsupported frequency units.");
        }

        // A same-unit request skips the arithmetic and returns the input unchanged.
        if (fromUnit == toUnit)
        {
            return frequency;
        }

        // Uses the ratio of the two factors: 2.5 GHz to MHz is 2.5 * 1e9 / 1e6 = 2500.
        return frequency * FrequencyFactors[fromUnit] / FrequencyFactors[toUnit];
    }

    public override object? Evaluate(params object?[]? operands)
    {
        // A missing or non-numeric frequency gives null. A null unit throws ArgumentNullException,
        // and an unknown unit throws ArgumentException.
        if (!double.TryParse(operands.GetValue(0)?.ToString(), out var value))
        {
            return null;
        }

        var fromUnit = operands.GetValue(1)?.ToString();
        var toUnit = operands.GetValue(2)?.ToString();
        ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));
        ArgumentNullException.ThrowIfNull(toUnit, nameof(toUnit));
        return ConvertFrequency(value, fromUnit, toUnit);
    }

    public override Type ResultType(params Type[] operands) => typeof(double?);
}
