/*
 * Report expression function "SplitInt" that splits text on a separator string and parses each
 * piece as an int.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    internal class SplitIntFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "SplitInt";

        public override string FunctionCategory => "Array";

        public override string Description => "SplitInt(string value, string separator).";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            var value = operands.GetValue(0)?.ToString();
            var separator = operands.GetValue(1)?.ToString();

            // A null or whitespace-only value or separator gives an empty int[], so a single space
            // cannot serve as the separator.
            if (string.IsNullOrWhiteSpace(value) || string.IsNullOrWhiteSpace(separator))
                return Array.Empty<int>();

            // Each piece goes through int.Parse, which allows surrounding spaces, so "1, 2,3" with
            // "," gives [1,2,3], while an empty or non-numeric piece, as in "1,,2", throws.
            return value.Split(separator).Select(int.Parse).ToArray();
        }

        public override Type ResultType(params Type[] operands) => typeof(int[]);
    }
}
