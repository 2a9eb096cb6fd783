/*
 * Command to run ad hoc script content on the listed devices; the content and the device ids must
 * both be set at creation.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;

public record RunOneTimeScriptOnDeviceCommand : ICommand<ScriptExecutionGroupResponse>
{
    public required string Content { get; init; }
    public required int[] DeviceIds { get; init; }
}
