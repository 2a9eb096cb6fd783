/*
 * Checks a department edit command with two independent rules: Id must be greater than zero, and
 * Name must not be null, empty or whitespace. FluentValidation reports each failing rule, so both
 * can fail together.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.EditDepartment;

/// <summary>
/// Validator for the <see cref="EditDepartmentCommand"/>.
/// </summary>
public sealed class EditDepartmentCommandValidator : AbstractValidator<EditDepartmentCommand>
{
    /// <inheritdoc cref="EditDepartmentCommandValidator"/>
    public EditDepartmentCommandValidator()
    {
        RuleFor(x => x.Id)
            .GreaterThan(0);

        RuleFor(x => x.Name)
            .NotEmpty();
    }
}
