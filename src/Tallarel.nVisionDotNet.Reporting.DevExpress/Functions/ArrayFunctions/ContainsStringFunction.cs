/*
 * Report expression function "ContainsString" that tells whether a string array holds a given
 * value, returning false for operands it cannot use.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    internal class ContainsStringFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "ContainsString";

        public override string FunctionCategory => "Array";

        public override string Description => $"ContainsString(string[] array, string value).";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // Only an exact string[] with at least one element is searched, and anything else
            // returns false.
            if (operands.GetValue(0) is not string[] array || array.Length == 0)
                return false;

            // Any non-null value is turned into its text, so the number 5 is searched for as "5",
            // and only null gives false.
            if (operands.GetValue(1)?.ToString() is not string value)
                return false;

            // Matching uses default string equality, which is ordinal and case-sensitive, so "A"
            // does not match "a".
            return array.Contains(value);
        }

        public override Type ResultType(params Type[] operands) => typeof(bool);
    }
}
