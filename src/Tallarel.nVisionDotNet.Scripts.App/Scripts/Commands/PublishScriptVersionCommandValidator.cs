/*
 * Rejects a publish command whose Id or VersionNumber holds its type's empty or default value,
 * before the handler looks anything up.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class PublishScriptVersionCommandValidator : AbstractValidator<PublishScriptVersionCommand>
{
    public PublishScriptVersionCommandValidator()
    {
        _ = RuleFor(x => x.Id)
            .NotEmpty();

        _ = RuleFor(x => x.VersionNumber)
            .NotEmpty();
    }
}
