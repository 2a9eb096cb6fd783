/*
 * Validates CreateScriptCommand before it is handled. The category id must be non-empty, while
 * name, description and content use the shared ScriptRules extensions: name is required and at
 * most 256 characters, description at most 2000, and content is unchecked.
 */
using Tallarel.nVisionDotNet.Scripts.App.Scripts.CommonRules;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class CreateScriptCommandValidator : AbstractValidator<CreateScriptCommand>
{
    public CreateScriptCommandValidator()
    {
        RuleFor(x => x.CategoryId)
            .NotEmpty();

        RuleFor(x => x.Name)
            .ScriptName();

        RuleFor(x => x.Description)
            .ScriptDescription();

        RuleFor(x => x.Content)
            .ScriptContent();
    }
}
