/*
 * Publish request body that carries only an unsigned concurrency token.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

public record PublishScriptVersionRequest(uint ConcurrencyToken);
