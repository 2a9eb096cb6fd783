using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

/// <summary>
/// Represents a command to create a new script.
/// </summary>
public record CreateScriptCommand : ICommand<ScriptUpdateResponse>
{
    /// <summary>
    /// Gets the unique identifier of the script category.
    /// </summary>
    public required Guid CategoryId { get; init; }
    
    /// <summary>
    /// Gets the name of the script.
    /// </summary>
    public required string Name { get; init; }
    
    /// <summary>
    /// Gets the content of the script.
    /// </summary>
    public string? Content { get; init; } = default!;
    
    /// <summary>
    /// Gets the description of the script.
    /// </summary>
    public string? Description { get; init; } = default!;
};
