/*
 * Produces a readable frequency string. It normalises the input to hertz, picks the largest unit
 * whose range the value falls in, and prints a fixed-point number followed by the unit name.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.FrequencyFunctions;

internal class FormatFrequencyFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "FormatFrequency";

    public override string FunctionCategory => "Frequency";

    public override string Description =>
        $"{Name}(double? frequency, string fromUnit, int? precision = null). Auto-format frequency for units: [{string.Join(", ", ConvertFrequencyFunction.FrequencyFactors.Keys)}]";

    public override int MaxOperandCount => 3;

    public override int MinOperandCount => 2;

    public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        if (!double.TryParse(operands.GetValue(0)?.ToString(), out var value))
        {
            return null;
        }

        var fromUnit = operands.GetValue(1)?.ToString();
        ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));
        // The precision operand is optional. If it is absent or not an integer, each unit's
        // default below applies.
        int? precision = operands.Length > 2 && int.TryParse(operands.GetValue(2)?.ToString(), out var p) ? p : null;
        var baseValue = ConvertFrequencyFunction.ConvertFrequency(value, fromUnit, "Hz");
        // Arms are tried in order. Values from 0 to under 1000 Hz stay in Hz with 0 decimals,
        // positives under 1e6 go to kHz, and positives under 1e9 go to MHz, both with 2 decimals.
        // Anything else, including negatives, lands in GHz. Example: 1500 kHz becomes 1,500,000
        // Hz, matches the MHz arm and prints "1.50 MHz".
        return baseValue switch
        {
            >= 0 when baseValue < ConvertFrequencyFunction.FrequencyFactors["kHz"] => Format(baseValue, "Hz", precision ?? 0),
            > 0 when baseValue < ConvertFrequencyFunction.FrequencyFactors["MHz"] => Format(baseValue, "kHz", precision ?? 2),
            > 0 when baseValue < ConvertFrequencyFunction.FrequencyFactors["GHz"] => Format(baseValue, "MHz", precision ?? 2),
            _ => Format(baseValue, "GHz", precision ?? 2)
        };
    }

    public override Type ResultType(params Type[] operands) => typeof(string);

    private static string Format(double baseFrequency, string toUnit, int precision)
    {
        // Converts the hertz value back into the chosen unit before applying the F format.
        var value = ConvertFrequencyFunction.ConvertFrequency(baseFrequency, "Hz", toUnit);
        return $"{value.ToString($"F{precision}")} {toUnit}";
    }
}
