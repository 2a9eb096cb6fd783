/*
 * Rejects a run-on-device command whose Id is empty or default, or whose DeviceIds is null or has
 * no items.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

public sealed class RunScriptOnDeviceCommandValidator : AbstractValidator<RunScriptOnDeviceCommand>
{
	public RunScriptOnDeviceCommandValidator()
	{
		RuleFor(x => x.Id).NotEmpty();
		RuleFor(x => x.DeviceIds).NotEmpty();
	}
}
