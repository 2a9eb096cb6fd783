using FluentValidation;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartSession;

/// <summary>
/// Validates the properties of a StartSessionCommand instance to ensure required fields are populated with valid values
/// before processing.
/// </summary>
/// <remarks>This validator enforces that the command contains valid values for essential properties required by
/// the business logic. It is typically used in command pipelines to prevent invalid commands from being executed.
/// </remarks>
public class StartSessionCommandValidator : AbstractValidator<StartSessionCommand>
{
    /// <summary>
    /// DeviceId must be positive or one of the 0 and -1 values described on the command.
    /// SessionId may be 0.
    /// </summary>
    public StartSessionCommandValidator()
    {
        RuleFor(x => x.DeviceId).GreaterThanOrEqualTo(-1);
        RuleFor(x => x.SessionId).GreaterThanOrEqualTo(0);
    }
}
