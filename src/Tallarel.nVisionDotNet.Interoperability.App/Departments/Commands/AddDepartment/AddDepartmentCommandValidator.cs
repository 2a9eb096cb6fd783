/*
 * Rejects a department creation command whose Name is null, empty or only whitespace, using
 * FluentValidation's NotEmpty rule on the string.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.AddDepartment;

/// <summary>
/// Validator for the <see cref="AddDepartmentCommand"/>.
/// </summary>
public sealed class AddDepartmentCommandValidator : AbstractValidator<AddDepartmentCommand>
{
    /// <inheritdoc cref="AddDepartmentCommandValidator"/>
    public AddDepartmentCommandValidator()
    {
        RuleFor(x => x.Name)
            .NotEmpty();
    }
}
