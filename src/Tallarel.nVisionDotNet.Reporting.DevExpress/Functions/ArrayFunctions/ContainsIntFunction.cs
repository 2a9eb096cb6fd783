/*
 * Report expression function "ContainsInt" that tells whether an int array holds a given value,
 * returning false for any operand it cannot use.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    public class ContainsIntFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "ContainsInt";

        public override string FunctionCategory => "Array";

        public override string Description => $"ContainsInt(int[] array, int value).";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // Only an exact int[] matches, so a long[], an object[] of numbers, null or an empty
            // array returns false.
            if (operands.GetValue(0) is not int[] array || array.Length == 0)
                return false;

            // The value is parsed from its text, so 2 and "2" both match, while 2.5, text or null
            // gives false; for example, [1,2,3] with "2" is true.
            if (!int.TryParse(operands.GetValue(1)?.ToString(), out var value))
                return false;

            return array.Contains(value);
        }

        public override Type ResultType(params Type[] operands) => typeof(bool);
    }
}
