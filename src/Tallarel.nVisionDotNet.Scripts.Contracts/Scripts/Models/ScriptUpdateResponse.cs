namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

/// <summary>
/// Returned after a change; a client must send this ConcurrencyToken with its next update, as a
/// stale token is meant to fail the update.
/// </summary>
public class ScriptUpdateResponse
{
    /// <summary>
    /// Gets the unique identifier of the script.
    /// This property represents the identity of the script within the system.
    /// </summary>
    public required Guid Id { get; init; }

    /// <summary>
    /// Gets the version number of the script.
    /// This property is used to track changes and ensure proper version control of the script.
    /// </summary>
    public required int VersionNumber { get; init; }

    /// <summary>
    /// A concurrency token used for optimistic concurrency control.
    /// This token is used to prevent lost updates in concurrent scenarios, ensuring that changes
    /// are only saved if the data has not been modified by another process since it was last read.
    /// </summary>
    public required uint ConcurrencyToken { get; init; }
}
