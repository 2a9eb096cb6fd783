/*
 * Exposes a report function that looks up one resource key through the shared template localizer,
 * optionally for a named culture.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using DevExpress.XtraReports.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Functions.LocalizationFunctions;

internal class GetLocalizedStringFunction : ReportCustomFunctionOperatorBase
{
    public override string Name => "GetLocalizedString";

    public override string FunctionCategory => "Localization";

    public override string Description => $"{Name}(string resourceKey, string? culture = null).";

    public override int MaxOperandCount => 2;

    public override int MinOperandCount => 1;

    public override bool IsValidOperandCount(int count) => count >= MinOperandCount && count <= MaxOperandCount;

    public override bool IsValidOperandType(int operandIndex, int operandCount, Type type) => true;

    public override object? Evaluate(params object?[]? operands)
    {
        var resourceKey = operands.GetValue(0)?.ToString();
        // A null, empty or whitespace key is returned as it is, without calling the localizer.
        if (string.IsNullOrWhiteSpace(resourceKey))
        {
            return resourceKey;
        }

        // The culture operand is optional. When it is absent or blank, the lookup below uses the
        // overload without a culture argument.
        var culture = operands.Length > 1 ? operands.GetValue(1)?.ToString() : null;
        // Reads the localizer from the ReportTemplateLayoutLocalizer singleton on every call
        // instead of holding it in a field.
        var localizer = ReportTemplateLayoutLocalizer.Instance.Localizer;
        return string.IsNullOrWhiteSpace(culture)
            ? localizer.GetStringValue(resourceKey)
            : localizer.GetStringValue(resourceKey, culture);
    }

    public override Type ResultType(params Type[] operands) => typeof(string);
}
