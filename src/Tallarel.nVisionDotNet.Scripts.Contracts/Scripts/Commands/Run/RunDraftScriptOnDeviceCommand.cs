/*
 * Command to run a draft script version on the listed devices, yielding a
 * ScriptDraftExecutionGroupResponse.
 */
using System;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;

public record RunDraftScriptOnDeviceCommand : ICommand<ScriptDraftExecutionGroupResponse>
{
    /// <summary>
    /// JsonIgnore keeps Id and VersionNumber out of JSON, so both stay at their defaults until code
    /// sets them.
    /// </summary>
    [JsonIgnore]
    public Guid Id { get; init; }
    [JsonIgnore]
    public int VersionNumber { get; init; }
    public required int[] DeviceIds { get; init; }
    public required uint ConcurrencyToken { get; init; }
}
