/*
 * Rejects update-category requests whose id is empty or whose name fails the shared update-name
 * rule.
 */
using Tallarel.nVisionDotNet.Scripts.App.Categories.CommonRules;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

public sealed class UpdateScriptCategoryCommandValidator
    : AbstractValidator<UpdateScriptCategoryCommand>
{
    public UpdateScriptCategoryCommandValidator()
    {
        // For a Guid, NotEmpty rejects Guid.Empty.
        RuleFor(x => x.Id).NotEmpty();
        RuleFor(x => x.Name).ScriptCategoryUpdateName();
    }
}
