/*
 * Provides a report function that turns a number of minutes, which may be fractional, into a
 * TimeSpan.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.TimeFunctions;

internal class ConvertMinutesToTimeSpanFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "ConvertMinutesToTimeSpan";

    public override string FunctionCategory => "Time";

    public override string Description => $"{Name}(double? minutes).";

    public override int MaxOperandCount => 1;

    public override int MinOperandCount => 1;

    public override bool IsValidOperandCount(int count) => count == 1;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        if (operands.GetValue(0)?.ToString() is not string value)
        {
            return null;
        }

        // The operand is parsed as a double from its string form, so 90 gives 01:30:00 and 1.5
        // gives 00:01:30. Non-numeric input gives null.
        return double.TryParse(value, out var minutes) ? TimeSpan.FromMinutes(minutes) : null;
    }

    public override Type ResultType(params Type[] operands) => typeof(TimeSpan?);
}
