/*
 * Requires a non-empty list of script ids with no repeats, as checked by the MustBeUnique
 * extension, and rejects any empty id inside it.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class UpdateScriptsCommandValidator : AbstractValidator<UpdateScriptsCommand>
{
    public UpdateScriptsCommandValidator()
    {
        _ = RuleFor(x => x.Ids)
            .NotEmpty()
            .MustBeUnique();

        _ = RuleForEach(x => x.Ids)
            .NotEmpty();
    }
}
