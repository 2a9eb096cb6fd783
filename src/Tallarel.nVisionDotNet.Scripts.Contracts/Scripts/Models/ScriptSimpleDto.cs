namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

/// <summary>
/// Represents a simplified data transfer object for a script, containing essential information about the script.
/// </summary>
public class ScriptSimpleDto
{
    /// <summary>
    /// Gets the unique identifier of the script.
    /// </summary>
    public required Guid Id { get; init; }
    /// <summary>
    /// Gets the name of the script. This property is required and serves as a primary identifier for the script.
    /// </summary>
    public required string Name { get; init; }
    /// <summary>
    /// Indicates whether the script has been logically deleted.
    /// </summary>
    public required bool Deleted { get; init; }
}
