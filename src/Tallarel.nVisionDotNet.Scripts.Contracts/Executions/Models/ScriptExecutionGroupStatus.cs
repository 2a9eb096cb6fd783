/*
 * Three states of an execution group; Pending is the default value.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public enum ScriptExecutionGroupStatus
{
    Pending,
    Completed,
    CompletedWithErrors
}
