/*
 * Supplies shared FluentValidation length limits and a reusable rule requiring a folder name to be
 * non-empty and at most 100 characters.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.CommonRules;

public static class ReportTemplateFolderRules
{
    public const int NameMaxLength = 100;
    public const int CodeMaxLength = 100;

    public static IRuleBuilder<T, string> ReportTemplateFolderName<T>
        (this IRuleBuilder<T, string> ruleBuilder) =>
        ruleBuilder
            .NotEmpty().MaximumLength(NameMaxLength);
}
