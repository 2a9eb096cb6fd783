/*
 * Rejects a delete command whose Id is empty.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

/// <summary>
/// Validator for <see cref="DeleteScriptCategoryCommand"/>
/// </summary>
public class DeleteScriptCategoryCommandValidator : AbstractValidator<DeleteScriptCategoryCommand>
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DeleteScriptCategoryCommandValidator()
    {
        // NotEmpty fails when Id equals its type's default value, for example Guid.Empty for a
        // Guid.
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
