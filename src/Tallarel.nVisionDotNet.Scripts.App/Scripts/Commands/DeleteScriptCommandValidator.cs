/*
 * Rejects a DeleteScriptCommand whose Id is empty before the delete handler runs.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class DeleteScriptCommandValidator : AbstractValidator<DeleteScriptCommand>
{
    public DeleteScriptCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
