/*
 * Report expression function "Any" that tells whether its single operand is an array with at least
 * one element, returning a bool.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    public class AnyFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "Any";

        public override string FunctionCategory => "Array";

        public override string Description => $"Any(object[]).";

        public override int MaxOperandCount => 1;

        public override int MinOperandCount => 1;

        public override bool IsValidOperandCount(int count) => count == 1;

        /// <summary>
        /// Every operand type passes validation, so Evaluate does its own type check at run time.
        /// </summary>
        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // Null or a non-array value yields false instead of throwing, and arrays of any
            // element type, such as int[] or string[], match.
            if (operands.GetValue(0) is not Array arrayElements)
                return false;

            return arrayElements.Length > 0;
        }

        public override Type ResultType(params Type[] operands) => typeof(bool);
    }
}
