/*
 * Report expression function "HaveCommonIntElements" that returns true when two int arrays share
 * at least one value.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.ArrayFunctions
{
    public class HaveCommonIntElementsFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "HaveCommonIntElements";

        public override string FunctionCategory => "Array";

        public override string Description => "HaveCommonIntElements(int[] array1, int[] array2).";

        public override int MaxOperandCount => 2;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count == 2;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            // Each operand must be a non-empty exact int[]; null, another array type or an empty
            // array on either side returns false.
            if (operands.GetValue(0) is not int[] array1 || array1.Length == 0)
                return false;

            if (operands.GetValue(1) is not int[] array2 || array2.Length == 0)
                return false;

            // Intersect yields distinct shared values lazily, so Any stops at the first one found;
            // for example, [1,2] and [2,3] gives true, while [1] and [4] gives false.
            return array1.Intersect(array2).Any();
        }

        public override Type ResultType(params Type[] operands) => typeof(bool);
    }
}
