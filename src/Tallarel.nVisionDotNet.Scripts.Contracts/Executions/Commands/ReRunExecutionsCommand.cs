/*
 * Command carrying the ids of the executions to run again, as a required array.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;

public record ReRunExecutionsCommand : ICommand
{
    public required Guid[] Ids { get; init; }
}
