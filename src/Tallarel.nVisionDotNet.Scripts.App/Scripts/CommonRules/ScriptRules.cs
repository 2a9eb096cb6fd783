/*
 * Holds the shared FluentValidation extensions that create and update validators chain onto name,
 * description and content properties, with the length limits kept as constants.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.CommonRules;

public static class ScriptRules
{
    public const int NameMaxLength = 256;
    public const int DescriptionMaxLength = 2000;

    public static IRuleBuilder<T, string> ScriptName<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);
    }

    /// <summary>
    /// Applies the same checks as ScriptName (required and at most 256 characters) but gives update
    /// commands their own entry point.
    /// </summary>
    public static IRuleBuilder<T, string> ScriptUpdateName<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);
    }

    /// <summary>
    /// There is no NotEmpty here, so a null or empty description passes and only values longer than
    /// 2000 characters fail.
    /// </summary>
    public static IRuleBuilder<T, string> ScriptDescription<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .MaximumLength(DescriptionMaxLength);
    }

    public static IRuleBuilder<T, string> ScriptUpdateDescription<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder
            .MaximumLength(DescriptionMaxLength);
    }

    /// <summary>
    /// Returns the builder unchanged, so content gets no rule at this level and any value, null
    /// included, passes.
    /// </summary>
    public static IRuleBuilder<T, string> ScriptContent<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        // PowerShell script content is checked by agent regexp rule.
        return ruleBuilder;
    }

    public static IRuleBuilder<T, string> ScriptUpdateContent<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        // PowerShell script content is checked by agent regexp rule.
        return ruleBuilder;
    }
}
