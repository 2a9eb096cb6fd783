/*
 * Group response extended with an unsigned concurrency token for draft groups.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptDraftExecutionGroupResponse : ScriptExecutionGroupResponse
{
    public required uint ConcurrencyToken { get; init; }
}
