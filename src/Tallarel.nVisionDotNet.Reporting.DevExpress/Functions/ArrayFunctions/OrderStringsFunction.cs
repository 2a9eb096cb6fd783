/*
 * Report expression function "OrderStrings" that returns a sorted copy of a string array, sorting
 * descending only when asked.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    internal class OrderStringsFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "OrderStrings";

        public override string FunctionCategory => "Array";

        public override string Description => "OrderStrings(string[] array, string direction). Direction = [asc/desc]";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // A non-string[] or empty input gives an empty string[] rather than null, which
            // matches the declared result type.
            if (operands.GetValue(0) is not string[] array || array.Length == 0)
                return Array.Empty<string>();

            // Only "desc" in any letter case sorts descending, while "asc", null or any other text
            // falls through to ascending.
            if (operands.GetValue(1)?.ToString() is string direction && direction.Equals("desc", StringComparison.OrdinalIgnoreCase))
                return array.OrderByDescending(x => x).ToArray();

            // OrderBy uses the default string comparer, which follows the current culture and
            // sorts nulls first, and it builds a new array, leaving the input unchanged.
            return array.OrderBy(x => x).ToArray();
        }

        public override Type ResultType(params Type[] operands) => typeof(string[]);
    }
}
