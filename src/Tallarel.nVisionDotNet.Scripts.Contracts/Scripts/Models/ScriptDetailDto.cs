using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

/// <summary>
/// Represents detailed information about a script.
/// </summary>
public class ScriptDetailDto
{
    /// <summary>
    /// Gets or sets the unique identifier for the script.
    /// </summary>
    public required Guid Id { get; set; }
    
    /// <summary>
    /// Gets or sets the simple representation of the category to which the script belongs.
    /// </summary>
    public required ScriptCategorySimpleDto Category { get; set; }
    
    /// <summary>
    /// Gets or sets the name of the script. It serves as a primary identifier for the script and is required.
    /// </summary>
    public required string Name { get; set; }
    
    /// <summary>
    /// Gets or sets the description of the script, which provides additional details or context about it.
    /// </summary>
    public string? Description { get; set; }
    
    /// <summary>
    /// Gets or sets the source of the script, indicating its origin.
    /// </summary>
    public required ScriptSource Source { get; set; }
    
    /// <summary>
    /// Both versions are required and non-nullable, so every script detail carries a draft and a
    /// published version.
    /// </summary>
    public required DraftVersionDetail DraftVersion { get; set; }
    /// <summary>
    /// Typed as the base VersionDetail, so the published version carries no name or description of
    /// its own.
    /// </summary>
    public required VersionDetail PublishedVersion { get; set; }
    
    /// <summary>
    /// A concurrency token used for optimistic concurrency control.
    /// This token is used to prevent lost updates in concurrent scenarios, ensuring that changes
    /// are only saved if the data has not been modified by another process since it was last read.
    /// </summary>
    public required uint ConcurrencyToken { get; init; }
}
