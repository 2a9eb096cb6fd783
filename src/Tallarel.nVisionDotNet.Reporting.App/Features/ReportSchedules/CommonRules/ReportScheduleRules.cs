using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.CommonRules;

/// <summary>
/// The report schedules validation class
/// </summary>
public static class ReportScheduleRules
{
    /// <summary>
    /// The max name length
    /// </summary>
    public const int NameMaxLength = 200;

    /// <summary>
    /// The max description length
    /// </summary>
    public const int DescriptionMaxLength = 1000;

    /// <summary>
    /// Validate report schedule name
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder">The rule builder</param>
    /// <returns></returns>
    public static IRuleBuilder<T, string> ReportScheduleName<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        // A name must be non-empty and at most 200 characters. NotEmpty rejects null, empty and
        // whitespace-only strings.
        return ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);
    }

    /// <summary>
    /// Validate report schedule description
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder">The rule builder</param>
    /// <returns></returns>
    public static IRuleBuilder<T, string> ReportScheduleDescription<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        // A description may be empty or null, because only its length is checked. For example,
        // 1000 characters pass and 1001 fail.
        return ruleBuilder.MaximumLength(DescriptionMaxLength);
    }
}
