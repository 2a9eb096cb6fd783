/*
 * Validates a set-setting command by applying the shared key and value rules, so this command and
 * any other user of those rules keep the same limits.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.App.Users.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.SetMyUserSetting;

public sealed class SetMyUserSettingCommandValidator : AbstractValidator<SetMyUserSettingCommand>
{
    public SetMyUserSettingCommandValidator()
    {
        // With the shared rules, the key must be non-empty and at most KeyMaxLength (200)
        // characters, and the value only needs to be non-empty.
        RuleFor(x => x.Key)
            .UserSettingKey();

        RuleFor(x => x.Value)
            .UserSettingValue();
    }
}
