/*
 * Supplies a report function that treats its single operand as a local time of the running machine
 * and returns it in UTC, or null when the operand is missing or is not a parseable date.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DateTimeFunctions;

internal class ConvertDateTimeToUtcFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "ConvertDateTimeToUtc";

    public override string FunctionCategory => "Date-Time";

    public override string Description => $"{Name}(DateTime? dateTime). Converts the local time of the program to Coordinated Universal Time (UTC).";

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

        // The operand is re-read from its string form, so DateTime values and date strings take
        // the same path; a parse failure returns null.
        return DateTime.TryParse(value, out var result) ? TimeZoneInfo.ConvertTimeToUtc(result, TimeZoneInfo.Local) : null;
    }

    public override Type ResultType(params Type[] operands) => typeof(DateTime?);
}
