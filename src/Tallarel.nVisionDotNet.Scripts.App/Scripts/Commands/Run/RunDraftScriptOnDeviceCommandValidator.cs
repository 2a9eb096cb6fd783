using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

/// <summary>
/// Validator for <see cref="RunDraftScriptOnDeviceCommand"/>.
/// </summary>
public sealed class RunDraftScriptOnDeviceCommandValidator : AbstractValidator<RunDraftScriptOnDeviceCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RunDraftScriptOnDeviceCommandValidator"/> class.
    /// </summary>
    public RunDraftScriptOnDeviceCommandValidator()
    {
        // NotEmpty on the id rejects a default value, which no stored script would have.
        this.RuleFor(x => x.Id)
            .NotEmpty();

        // An empty device list is rejected, so a request always yields at least one execution.
        this.RuleFor(x => x.DeviceIds)
            .NotEmpty();

        this.RuleFor(x => x.VersionNumber)
            .NotEmpty();
    }
}
