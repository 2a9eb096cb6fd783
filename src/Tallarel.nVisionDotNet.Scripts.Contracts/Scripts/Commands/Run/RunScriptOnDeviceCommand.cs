/*
 * Command to run a stored script on the listed devices, yielding a ScriptExecutionGroupResponse.
 */
using System;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;

public record RunScriptOnDeviceCommand : ICommand<ScriptExecutionGroupResponse>
{
    /// <summary>
    /// Because it is excluded from JSON, Id stays Guid.Empty unless code sets it.
    /// </summary>
    [JsonIgnore]
    public Guid Id { get; init; }
    public required int[] DeviceIds { get; init; }
}
