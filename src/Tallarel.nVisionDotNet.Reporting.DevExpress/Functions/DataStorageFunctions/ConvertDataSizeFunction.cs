/*
 * Registers a report-expression function that rescales a storage size between binary units, from
 * bytes to pebibytes, using powers of 1024. Evaluate turns the first operand into a double through
 * its string form and reads the two unit names. It then hands them to the static ConvertDataSize,
 * which checks the units and does the arithmetic.
 */
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.DataStorageFunctions;

internal class ConvertDataSizeFunction : ReportCustomFunctionOperatorBase
{
    /// <summary>
    /// Bytes per unit. Keys are matched case-sensitively, and Description lists the same keys.
    /// </summary>
    public static readonly Dictionary<string, long> SizeFactors = new()
    {
        { "B", 1 },
        { "KiB", 1024 },
        { "MiB", 1024 * 1024 },
        { "GiB", 1024L * 1024 * 1024 },
        { "TiB", 1024L * 1024 * 1024 * 1024 },
        { "PiB", 1024L * 1024 * 1024 * 1024 * 1024 }
    };

    public override string Name => "ConvertDataSize";

    public override string FunctionCategory => "DataStorage";

    public override string Description =>
        $"{Name}(double? size, string fromUnit, string toUnit). Storage data size conversion for units: [{string.Join(", ", SizeFactors.Keys)}]";

    public override int MaxOperandCount => 3;

    public override int MinOperandCount => 3;

    public override bool IsValidOperandCount(int count) => count == 3;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public static double ConvertDataSize(double size, string fromUnit, string toUnit)
    {
        if (!SizeFactors.ContainsKey(fromUnit) || !SizeFactors.ContainsKey(toUnit))
        {
            throw new ArgumentException("Unsupported data units.");
        }

        if (fromUnit == toUnit)
        {
            return size;
        }

        // Multiplies before dividing, so 2048 KiB to MiB gives 2048 * 1024 / 1048576 = 2.
        return size * SizeFactors[fromUnit] / SizeFactors[toUnit];
    }

    public override object? Evaluate(params object?[]? operands)
    {
        // A null or non-numeric size yields null rather than an error, while a null or unknown
        // unit still throws.
        if (!double.TryParse(operands.GetValue(0)?.ToString(), out var value))
        {
            return null;
        }

        var fromUnit = operands.GetValue(1)?.ToString();
        var toUnit = operands.GetValue(2)?.ToString();
        ArgumentNullException.ThrowIfNull(fromUnit, nameof(fromUnit));
        ArgumentNullException.ThrowIfNull(toUnit, nameof(toUnit));
        return ConvertDataSize(value, fromUnit, toUnit);
    }

    public override Type ResultType(params Type[] operands) => typeof(double?);
}
