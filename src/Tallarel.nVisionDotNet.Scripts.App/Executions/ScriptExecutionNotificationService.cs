/*
 * Turns a script execution notification into a SaveScriptExecutionOutputCommand that carries only
 * the log id. It hands that command to the command scheduler registered under the "Scripts" key,
 * so the output is saved through the scheduler rather than within this call.
 */
using System.Threading.Tasks;

using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions;

public sealed class ScriptExecutionNotificationService : IScriptExecutionNotificationService
{
	private readonly IPersistingCommandScheduler _persistingCommandScheduler;

	public ScriptExecutionNotificationService(
		[FromKeyedServices("Scripts")] IPersistingCommandScheduler persistingCommandScheduler)
	{
		_persistingCommandScheduler = persistingCommandScheduler;
	}

	public async Task NotifyScriptExecution(ScriptExecutionNotificationArgument argument)
	{
		var command = new SaveScriptExecutionOutputCommand { LogId = argument.LogId };
		
		await _persistingCommandScheduler.ScheduleAsync(command);
	}
}
