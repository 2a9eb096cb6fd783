/*
 * Accepts a restart command only when its device id list is non-empty, passes MustBeUnique and
 * holds only ids greater than zero.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Commands.RestartDevices;

public sealed class RestartDevicesCommandValidator
    : AbstractValidator<RestartDevicesCommand>
{
    public RestartDevicesCommandValidator()
    {
        RuleFor(x => x.DeviceIds)
            .NotEmpty()
            .MustBeUnique();

        RuleForEach(x => x.DeviceIds)
            .GreaterThan(0);
    }
}
