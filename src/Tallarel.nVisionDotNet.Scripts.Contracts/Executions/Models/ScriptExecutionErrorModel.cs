/*
 * One timestamped error text attached to a script execution.
 */
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionErrorModel
{
    public required DateTime Timestamp { get; init; }
    
    public required string Text { get; init; }
}
