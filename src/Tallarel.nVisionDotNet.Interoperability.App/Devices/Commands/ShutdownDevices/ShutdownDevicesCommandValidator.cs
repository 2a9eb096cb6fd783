/*
 * Rejects a shutdown command whose id list is empty, holds duplicates or contains any id of zero
 * or less.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.ShutdownDevices;

public sealed class ShutdownDevicesCommandValidator : AbstractValidator<ShutdownDevicesCommand>
{
    public ShutdownDevicesCommandValidator()
    {
        // Distinct ids keep the handler's success count, which is the list size minus failures, in
        // line with the devices actually asked to shut down.
        RuleFor(x => x.DeviceIds)
            .MustBeUnique();

        RuleFor(x => x.DeviceIds)
            .NotEmpty();

        RuleForEach(x => x.DeviceIds)
            .GreaterThan(0);
    }
}
