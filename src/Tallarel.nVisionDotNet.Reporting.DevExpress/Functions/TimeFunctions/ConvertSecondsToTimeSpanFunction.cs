/*
 * Provides a report function that turns a whole number of seconds into a TimeSpan.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.TimeFunctions;

internal class ConvertSecondsToTimeSpanFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "ConvertSecondsToTimeSpan";

    public override string FunctionCategory => "Time";

    public override string Description => $"{Name}(int? seconds).";

    public override int MaxOperandCount => 1;

    public override int MinOperandCount => 1;

    public override bool IsValidOperandCount(int count) => count == 1;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        // A null operand stops here with null, before any parsing is attempted.
        if (operands.GetValue(0)?.ToString() is not string value)
        {
            return null;
        }

        // Parsing uses int, so fractional text such as "1.5" fails and returns null, while 3725
        // becomes 01:02:05.
        return int.TryParse(value, out var seconds) ? TimeSpan.FromSeconds(seconds) : null;
    }

    public override Type ResultType(params Type[] operands) => typeof(TimeSpan?);
}
