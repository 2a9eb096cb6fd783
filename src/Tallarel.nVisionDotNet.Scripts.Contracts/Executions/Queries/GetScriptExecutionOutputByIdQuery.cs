/*
 * Query for one execution's output by id, answered as raw bytes plus a file name.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public class ScriptExecutionResultOutput
{
    public required byte[] Output { get; init; }
    
    public required string FileName { get; init; }
}

public record GetScriptExecutionOutputByIdQuery(
        Guid Id)
    : IQuery<ScriptExecutionResultOutput>;
