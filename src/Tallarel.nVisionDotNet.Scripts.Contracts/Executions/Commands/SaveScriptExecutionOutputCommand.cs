/*
 * In-memory async command that identifies the output to save only by a 64-bit log id.
 */
using System;
using MediatR;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;

public record SaveScriptExecutionOutputCommand : IAsyncInMemoryCommand
{
    public required Int64 LogId { get; init; }
}
