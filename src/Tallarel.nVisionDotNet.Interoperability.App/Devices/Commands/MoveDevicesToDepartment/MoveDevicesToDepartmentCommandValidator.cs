/*
 * Rejects a move command whose department id is not positive, whose device id list is empty or
 * fails MustBeUnique, or which holds any id not above zero.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.MoveDevicesToDepartment;

public sealed class MoveDevicesToDepartmentCommandValidator
    : AbstractValidator<MoveDevicesToDepartmentCommand>
{
    public MoveDevicesToDepartmentCommandValidator()
    {
        RuleFor(x => x.DepartmentId).GreaterThan(0);

        RuleFor(x => x.DeviceIds)
            .NotEmpty()
            .MustBeUnique();

        RuleForEach(x => x.DeviceIds)
            .GreaterThan(0);
    }
}
