/*
 * Report expression function "FormatDataSize" that renders a storage size as text in a unit chosen
 * from the SizeFactors table. It reduces the input to whole bytes with ConvertDataSize, picks the
 * unit whose range holds that byte count, then converts back and formats with default or
 * caller-given decimals.
 */
using DevExpress.XtraReports.Expressions;
using static Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataStorageFunctions.ConvertDataSizeFunction;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataStorageFunctions
{
    internal class FormatDataSizeFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "FormatDataSize";

        public override string FunctionCategory => "DataStorage";

        public override string Description => "FormatDataSize(double? size, string fromUnit, int? precision = null). Auto-format storage data size for units: [B, KiB, MiB, GiB, TiB, PiB]";

        public override int MaxOperandCount => 3;

        public override int MinOperandCount => 2;

        public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            if (!double.TryParse(operands.GetValue(0)?.ToString(), out double size))
                return null;

            var fromUnit = operands.GetValue(1)?.ToString();
            ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));

            // A missing or non-integer third operand leaves precision null, so each unit's default
            // applies: 0 for B, 2 for KiB to GiB, and 3 for TiB and PiB; passing 1 gives one
            // decimal.
            var precision = operands.Length > 2 && int.TryParse(operands.GetValue(2)?.ToString(), out var prec) ? prec : (int?)null;

            // The cast truncates toward zero, dropping any fractional byte.
            long bytes = (long)ConvertDataSize(size, fromUnit, "B");

            // Each branch takes sizes from one unit's factor up to just below the next unit's
            // factor.
            if (bytes >= 0 && bytes < SizeFactors["KiB"])
                return Format(bytes, "B", precision ?? 0);
            if (bytes >= SizeFactors["KiB"] && bytes < SizeFactors["MiB"])
                return Format(bytes, "KiB", precision ?? 2);
            if (bytes >= SizeFactors["MiB"] && bytes < SizeFactors["GiB"])
                return Format(bytes, "MiB", precision ?? 2);
            if (bytes >= SizeFactors["GiB"] && bytes < SizeFactors["TiB"])
                return Format(bytes, "GiB", precision ?? 2);
            if (bytes >= SizeFactors["TiB"] && bytes < SizeFactors["PiB"])
                return Format(bytes, "TiB", precision ?? 3);

            // Anything not caught by the ranges above, including one PiB and more, is formatted in
            // PiB.
            return Format(bytes, "PiB", precision ?? 3);
        }

        public override Type ResultType(params Type[] operands) => typeof(string);

        /// <summary>
        /// Uses fixed-point format F with the current culture's decimal separator, followed by a
        /// space and the unit name.
        /// </summary>
        private static string Format(long bytes, string toUnit, int precision)
        {
            return $"{ConvertDataSize(bytes, "B", toUnit).ToString($"F{precision}")} {toUnit}";
        }
    }
}
