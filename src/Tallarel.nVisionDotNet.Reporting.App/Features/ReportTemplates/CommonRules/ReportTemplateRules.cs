/*
 * Groups FluentValidation extension methods that apply the shared required-and-length rules for
 * template URL, name and description. The length limits are also public constants, so other code
 * can reuse them.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.CommonRules;

public static class ReportTemplateRules
{
    public const int UrlMaxLength = 100;

    public static IRuleBuilder<T, string> ReportTemplateUrl<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder.NotEmpty()
            .MaximumLength(UrlMaxLength);

    public const int NameMaxLength = 100;

    public static IRuleBuilder<T, string> ReportTemplateName<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder.NotEmpty()
            .MaximumLength(NameMaxLength);

    public const int DescriptionMaxLength = 1000;

    /// <summary>
    /// The description is not required. Only its length is capped at 1000, and FluentValidation's
    /// MaximumLength accepts null.
    /// </summary>
    public static IRuleBuilder<T, string> ReportTemplateDescription<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder
            .MaximumLength(DescriptionMaxLength);
}
