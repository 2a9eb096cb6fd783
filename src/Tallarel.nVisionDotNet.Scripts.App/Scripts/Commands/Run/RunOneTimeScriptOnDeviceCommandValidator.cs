using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

/// <summary>
/// Validator for <see cref="RunOneTimeScriptOnDeviceCommand"/>.
/// </summary>
public sealed class RunOneTimeScriptOnDeviceCommandValidator : AbstractValidator<RunOneTimeScriptOnDeviceCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RunOneTimeScriptOnDeviceCommandValidator"/> class.
    /// </summary>
    public RunOneTimeScriptOnDeviceCommandValidator()
    {
        // Empty content is rejected so no empty one-time script is created.
        this.RuleFor(x => x.Content)
            .NotEmpty();

        // At least one device is required so the request always produces an execution.
        this.RuleFor(x => x.DeviceIds)
            .NotEmpty();
    }
}
