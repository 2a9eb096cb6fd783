/*
 * Rejects a department deletion command unless its Id is greater than zero, so an Id of 0 or -1
 * fails and 1 passes.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Commands.DeleteDepartment;

/// <summary>
/// Validator for the <see cref="DeleteDepartmentCommand"/>.
/// </summary>
public sealed class DeleteDepartmentCommandValidator : AbstractValidator<DeleteDepartmentCommand>
{
    /// <inheritdoc cref="DeleteDepartmentCommandValidator"/>
    public DeleteDepartmentCommandValidator()
    {
        RuleFor(x => x.Id)
            .GreaterThan(0);
    }
}
