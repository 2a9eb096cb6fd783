/*
 * Provides a report function that returns the total length of a TimeSpan in seconds, as a double.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.TimeFunctions;

internal class ConvertTimeSpanToSecondsFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "ConvertTimeSpanToSeconds";

    public override string FunctionCategory => "Time";

    public override string Description => $"{Name}(TimeSpan? timeSpan).";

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

        // TimeSpan values and text such as "00:01:30" are both accepted through their string form,
        // and this example gives 90. Text that TimeSpan.TryParse rejects yields null.
        return TimeSpan.TryParse(value, out var time) ? time.TotalSeconds : null;
    }

    public override Type ResultType(params Type[] operands) => typeof(double?);
}
