/*
 * Report expression function "SplitString" that splits text on a separator string into a string
 * array.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    internal class SplitStringFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "SplitString";

        public override string FunctionCategory => "Array";

        public override string Description => "SplitString(string value, string separator).";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            var value = operands.GetValue(0)?.ToString();
            var separator = operands.GetValue(1)?.ToString();

            // A null or whitespace-only value or separator gives an empty string[], so a lone
            // space cannot be the separator.
            if (string.IsNullOrWhiteSpace(value) || string.IsNullOrWhiteSpace(separator))
                return Array.Empty<string>();

            // Pieces are neither trimmed nor filtered, so "a,,b" with "," gives ["a","","b"] and
            // "a, b" gives ["a"," b"], and text without the separator gives a one-element array.
            return value.Split(separator);
        }

        public override Type ResultType(params Type[] operands) => typeof(string[]);
    }
}
