/*
 * Full view of one script version: the script's identity, category, name, description and source,
 * together with that version's number, content, author and creation time.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class ScriptVersionDetailDto
{
    public required Guid Id { get; set; }
    public required int VersionNumber { get; init; }
    public required ScriptCategorySimpleDto Category { get; set; }
    public required string Name { get; set; }
    /// <summary>
    /// Description is the only optional member here; all others are required.
    /// </summary>
    public string? Description { get; set; }
    public required ScriptSource Source { get; set; }
    public required string Content { get; init; }
    public required UserDto CreatedBy { get; init; }
    public required DateTime CreatedAt { get; init; }
}
