/*
 * Checks an update command before handling: Id must be non-empty, and the rules for Name,
 * Description and Content come from the shared ScriptRules helpers. CategoryId and
 * ConcurrencyToken get no rules here.
 */
using Tallarel.nVisionDotNet.Scripts.App.Scripts.CommonRules;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class UpdateScriptCommandValidator : AbstractValidator<UpdateScriptCommand>
{
    public UpdateScriptCommandValidator()
    {
        _ = RuleFor(x => x.Id)
            .NotEmpty();

        _ = ScriptRules.ScriptUpdateName(RuleFor(x => x.Name));

        _ = ScriptRules.ScriptUpdateDescription(RuleFor(x => x.Description));

        _ = ScriptRules.ScriptUpdateContent(RuleFor(x => x.Content));
    }
}
