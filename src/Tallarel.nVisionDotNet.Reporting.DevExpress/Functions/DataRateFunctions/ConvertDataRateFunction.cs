/*
 * Report expression function "ConvertDataRate" that rescales a bits-per-second value between
 * decimal units. Its static factor table and its conversion helper are public and are shared with
 * the format function through using static. Evaluate returns null for a non-numeric rate and
 * throws for missing or unknown units.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataRateFunctions
{
    internal class ConvertDataRateFunction : ReportCustomFunctionOperatorBase
    {
        public override string Name => "ConvertDataRate";

        public override string FunctionCategory => "DataRate";

        public override string Description => "ConvertDataRate(double? dataRate, string fromUnit, string toUnit). Data rate conversion for units: [bps, Kbps, Mbps, Gbps, Tbps, Pbps]";

        public override int MaxOperandCount => 3;

        public override int MinOperandCount => 3;

        public override bool IsValidOperandCount(int count) => count == 3;

        public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

        /// <summary>
        /// Factors are multiples of one bit per second in steps of 1000, and keys match
        /// case-sensitively, so "kbps" is unknown.
        /// </summary>
        public static readonly Dictionary<string, long> DataRateFactors = new()
        {
            { "bps",  1L }, // bit per sekunda
            { "Kbps", 1_000L }, // kilo bitów na sekundę
            { "Mbps", 1_000_000L }, // mega bitów na sekundę
            { "Gbps", 1_000_000_000L }, // giga bitów na sekundę
            { "Tbps", 1_000_000_000_000L }, // tera bitów na sekundę
            { "Pbps", 1_000_000_000_000_000L } // peta bitów na sekundę
        };

        public static double ConvertDataRate(double dataRate, string fromUnit, string toUnit)
        {
            // Unknown unit names throw here instead of returning null.
            if (!DataRateFactors.ContainsKey(fromUnit) || !DataRateFactors.ContainsKey(toUnit))
                throw new ArgumentException("Unsupported data rate units.");

            // When both units are the same, the input is returned untouched, skipping the
            // floating-point multiply and divide.
            if (fromUnit == toUnit)
                return dataRate;

            // The value is brought to bits per second and then divided by the target factor, so
            // 1.5 Gbps to Mbps is 1.5 × 1e9 / 1e6 = 1500.
            double dataRateInBits = dataRate * DataRateFactors[fromUnit];
            return dataRateInBits / DataRateFactors[toUnit];
        }

        public override object Evaluate(params object[] operands)
        {
            // A null or non-numeric rate gives null rather than an error, and the text is parsed
            // with current-culture rules.
            if (!double.TryParse(operands.GetValue(0)?.ToString(), out double dataRate))
                return null;

            var fromUnit = operands.GetValue(1)?.ToString();
            var toUnit = operands.GetValue(2)?.ToString();

            ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));
            ArgumentNullException.ThrowIfNull(toUnit, nameof(toUnit));

            return ConvertDataRate(dataRate, fromUnit, toUnit);
        }

        public override Type ResultType(params Type[] operands) => typeof(double?);
    }
}
