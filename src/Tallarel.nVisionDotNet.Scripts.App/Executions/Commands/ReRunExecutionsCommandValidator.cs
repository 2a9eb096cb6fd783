/*
 * Rejects a re-run request whose id list is empty or holds duplicates, and any single id equal to
 * the default (empty) value.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Commands;

/// <summary>
///     Validator for <see cref="ReRunExecutionsCommand" />.
/// </summary>
public sealed class ReRunExecutionsCommandValidator : AbstractValidator<ReRunExecutionsCommand>
{
    public ReRunExecutionsCommandValidator()
    {
        RuleFor(x => x.Ids)
            .NotEmpty()
            .MustBeUnique();

        RuleForEach(x => x.Ids)
            .NotEmpty();
    }
}
