/*
 * Validates the batch delete command: the id list must be non-empty and free of repeats, and each
 * id must be set and greater than zero.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.DeleteDevicesAndUninstallAgents;

// ReSharper disable once UnusedType.Global - used in DI through reflection
public sealed class DeleteDevicesAndUninstallAgentsCommandValidator : AbstractValidator<DeleteDevicesAndUninstallAgentsCommand>
{
    public DeleteDevicesAndUninstallAgentsCommandValidator()
    {
        // Uniqueness keeps the handler's success count, the list size minus failures, equal to a
        // count of distinct devices.
        RuleFor(x => x.DeviceIds)
            .NotEmpty()
            .MustBeUnique();

        RuleForEach(x => x.DeviceIds)
            .NotEmpty()
            .GreaterThan(0);
    }
}
