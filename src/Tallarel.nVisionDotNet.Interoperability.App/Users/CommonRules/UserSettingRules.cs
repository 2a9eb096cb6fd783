/*
 * FluentValidation rule extensions for setting keys and values, which chain onto any rule builder
 * over a string property.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.CommonRules;

public static class UserSettingRules
{
    /// <summary>
    /// Upper bound on key length: a 200-character key passes and a 201-character key fails.
    /// </summary>
    public const int KeyMaxLength = 200;

    public static IRuleBuilder<T, string> UserSettingKey<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder
            .NotEmpty()
            .MaximumLength(KeyMaxLength);

    /// <summary>
    /// FluentValidation's NotEmpty rejects null, empty and whitespace-only strings; the value has
    /// no length limit here.
    /// </summary>
    public static IRuleBuilder<T, string> UserSettingValue<T>(this IRuleBuilder<T, string> ruleBuilder)
        => ruleBuilder
            .NotEmpty();
}
