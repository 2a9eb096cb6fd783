/*
 * Validates the create command's Name with the shared category-name rule, which requires a
 * non-empty value of at most 256 characters.
 */
using Tallarel.nVisionDotNet.Scripts.App.Categories.CommonRules;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

/// <summary>
/// Validator for <see cref="CreateScriptCategoryCommand"/>
/// </summary>
public sealed class CreateScriptCategoryCommandValidator : AbstractValidator<CreateScriptCategoryCommand>
{
    /// <summary>
    /// Constructor
    /// </summary>
    public CreateScriptCategoryCommandValidator()
    {
        // NotEmpty also rejects whitespace-only text, so "   " fails here.
        RuleFor(x => x.Name)
            .ScriptCategoryName();
    }
}
