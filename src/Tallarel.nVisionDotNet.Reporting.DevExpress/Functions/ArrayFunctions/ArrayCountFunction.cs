/*
 * Report expression function "ArrayCount" that returns the element count of its single array
 * operand as an int.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    public class ArrayCountFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "ArrayCount";

        public override string FunctionCategory => "Array";

        public override string Description => $"ArrayCount(object[]).";

        public override int MaxOperandCount => 1;

        public override int MinOperandCount => 1;

        public override bool IsValidOperandCount(int count) => count == 1;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // Null or a non-array operand counts as 0, so expressions get a number instead of an
            // error.
            if (operands.GetValue(0) is not Array arrayElements)
                return 0;

            // Length counts every element, including nulls, and for a multidimensional array it is
            // the total across all dimensions.
            return arrayElements.Length;
        }

        public override Type ResultType(params Type[] operands) => typeof(int);
    }
}
