/*
 * Exposes a report function that localizes an array of resource keys in one call. Culture handling
 * matches GetLocalizedString, and results come back in the order of the keys.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.LocalizationFunctions;

internal class GetLocalizedStringsFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "GetLocalizedStrings";

    public override string FunctionCategory => "Localization";

    public override string Description => $"{Name}(string[] resourceKeys, string? culture = null).";

    public override int MaxOperandCount => 2;

    public override int MinOperandCount => 1;

    public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        // Only a string[] operand is accepted. Null, any other type and an empty array all yield
        // an empty array instead of null.
        if (operands.GetValue(0) as string[] is not { Length: > 0 } resourceKeys)
        {
            return Array.Empty<string>();
        }

        // An absent or blank culture selects the culture-less lookup for every key.
        var culture = operands.Length > 1 ? operands.GetValue(1)?.ToString() : null;
        var localizer = ReportTemplateLayoutLocalizer.Instance.Localizer;
        // The output has one slot per key, so index i of the result always matches key i of the
        // input.
        var localizedKeys = new string[resourceKeys.Length];
        for (var i = 0; i < resourceKeys.Length; i++)
        {
            localizedKeys[i] = string.IsNullOrWhiteSpace(culture)
                ? localizer.GetStringValue(resourceKeys[i])
                : localizer.GetStringValue(resourceKeys[i], culture);
        }

        return localizedKeys;
    }

    public override Type ResultType(params Type[] operands) => typeof(string[]);
}
