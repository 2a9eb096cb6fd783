/*
 * Async command asking for a script to run on one device. The attribute makes DeviceId the value
 * its partitioning strategy uses.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;

/// <summary>
/// nameof keeps the partition key in step if DeviceId is renamed.
/// </summary>
[EntityIdPartitioningStrategy(nameof(DeviceId), false)]
public record ExecuteScriptOnDeviceAsyncCommand : IAsyncCommand
{
    public required int DeviceId { get; init; }

    public required String SessionToken { get; init; }

    public required Guid ExecutionResultId { get; init; }

    public required bool TestExecution { get; init; }
}
