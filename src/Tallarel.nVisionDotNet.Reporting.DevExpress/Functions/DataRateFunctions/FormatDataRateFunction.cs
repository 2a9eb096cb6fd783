/*
 * Report expression function "FormatDataRate" that renders a rate as text in a fitting decimal
 * unit, such as "2.50 Kbps". It reduces the input to whole bits per second with the shared
 * ConvertDataRate, picks a unit by comparing against the shared factor table, then converts back
 * and formats with default or caller-given decimals.
 */
using DevExpress.XtraReports.Expressions;
using static Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataRateFunctions.ConvertDataRateFunction;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataRateFunctions
{
    internal class FormatDataRateFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "FormatDataRate";

        public override string FunctionCategory => "DataRate";

        public override string Description => "FormatDataRate(double? dataRate, string fromUnit, int? precision = null). Auto-format data rate for units: [bps, Kbps, Mbps, Gbps, Tbps, Pbps]";

        public override int MaxOperandCount => 3;

        public override int MinOperandCount => 2;

        /// <summary>
        /// Two or three operands are accepted, and the third one, precision, is optional.
        /// </summary>
        public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        public override object Evaluate(params object[] operands)
        {
            if (!double.TryParse(operands.GetValue(0)?.ToString(), out double dataRate))
                return null;

            var fromUnit = operands.GetValue(1)?.ToString();
            ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));

            // A missing or non-integer third operand leaves precision null, so each unit's default
            // applies: 0 for bps, 2 for Kbps to Gbps, and 3 for Tbps and Pbps.
            var precision = operands.Length > 2 && int.TryParse(operands.GetValue(2)?.ToString(), out var prec) ? prec : (int?)null;

            // The cast truncates toward zero, dropping fractions of a bit, so 1.9 bps becomes 1.
            long bitsPerSecond = (long)ConvertDataRate(dataRate, fromUnit, "bps");

            if (bitsPerSecond >= 0 && bitsPerSecond < DataRateFactors["Kbps"])
                return Format(bitsPerSecond, "bps", precision ?? 0);
            // For example, 2.5 Kbps is 2500 bps, which lands here and formats as 2500 / 1000,
            // giving "2.50 Kbps".
            if (bitsPerSecond >= DataRateFactors["Kbps"] && bitsPerSecond < DataRateFactors["Mbps"])
                return Format(bitsPerSecond, "Kbps", precision ?? 2);
            if (bitsPerSecond >= DataRateFactors["Mbps"] && bitsPerSecond < DataRateFactors["Gbps"])
                return Format(bitsPerSecond, "Mbps", precision ?? 2);
            if (bitsPerSecond >= DataRateFactors["Gbps"] && bitsPerSecond < DataRateFactors["Tbps"])
                return Format(bitsPerSecond, "Gbps", precision ?? 2);
            if (bitsPerSecond >= DataRateFactors["Tbps"] && bitsPerSecond < DataRateFactors["Pbps"])
                return Format(bitsPerSecond, "Tbps", precision ?? 3);

            // Anything not caught by the ranges above, including one Pbps and more, ends up here.
            return Format(bitsPerSecond, "Pbps", precision ?? 3);
        }

        public override Type ResultType(params Type[] operands) => typeof(string);

        /// <summary>
        /// Uses fixed-point format F with the chosen decimals and the current culture's decimal
        /// separator, followed by a space and the unit name.
        /// </summary>
        private static string Format(long bitsPerSecond, string toUnit, int precision)
        {
            return $"{ConvertDataRate(bitsPerSecond, "bps", toUnit).ToString($"F{precision}")} {toUnit}";
        }
    }
}
