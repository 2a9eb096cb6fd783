/*
 * Extension methods that bundle the FluentValidation rules for a report template space, so
 * validators apply the same limits with one call.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.CommonRules;

public static class ReportTemplateSpaceRules
{
    public const int NameMaxLength = 100;
    public const int CodeMaxLength = 100;
    public const int DescriptionMaxLength = 500;

    public static IRuleBuilder<T, string> ReportTemplateSpaceName<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);
    }

    /// <summary>
    /// There is no NotEmpty rule here, so an empty description passes and only its length is capped
    /// at 500.
    /// </summary>
    public static IRuleBuilder<T, string> ReportTemplateSpaceDescription<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .MaximumLength(DescriptionMaxLength);
    }
}
