using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.CommonRules;

/// <summary>
/// Defines rules for validation
/// </summary>
public static class ScriptCategoryRules
{
    /// <summary>
    /// Maximum length of the category name
    /// </summary>
    public const int NameMaxLength = 256;

    /// <summary>
    /// Applies common rules for category name
    /// </summary>
    /// <param name="ruleBuilder">Rule builder of the given type</param>
    /// <typeparam name="T">Type containing <see cref="ScriptCategoryName{T}"/></typeparam>
    /// <returns>Rule builder</returns>
    public static IRuleBuilder<T, string> ScriptCategoryName<T>(this IRuleBuilder<T, string> ruleBuilder) =>
        ruleBuilder
            .NotEmpty()
            .MaximumLength(NameMaxLength);
    
    /// <summary>
    /// Applies common rules for category name for update operations
    /// </summary>
    /// <param name="ruleBuilder">Rule builder of the given type</param>
    /// <typeparam name="T">Type containing <see cref="ScriptCategoryUpdateName{T}"/></typeparam>
    /// <returns>Rule builder</returns>
    public static IRuleBuilder<T, string?> ScriptCategoryUpdateName<T>(this IRuleBuilder<T, string?> ruleBuilder) =>
        ruleBuilder
            .MaximumLength(NameMaxLength)
            .Must(name => name is null || !string.IsNullOrWhiteSpace(name));
}
