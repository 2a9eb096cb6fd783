/*
 * Requires both the script Id and the VersionNumber of ObsoleteDraftScriptVersionCommand to be
 * non-empty. For a numeric version, zero counts as empty.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class ObsoleteDraftScriptVersionCommandValidator : AbstractValidator<ObsoleteDraftScriptVersionCommand>
{
    public ObsoleteDraftScriptVersionCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();

        RuleFor(x => x.VersionNumber)
            .NotEmpty();
    }
}
