/*
 * List-row view of a script: identity, category, name, description and source, plus draft and
 * published version metadata without content.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class ScriptListDto
{
    public required Guid Id { get; init; }
    public required ScriptCategorySimpleDto Category { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required ScriptSource Source { get; init; }
    /// <summary>
    /// The draft uses DraftVersionMetadata, so it also carries the draft's Name and Description.
    /// </summary>
    public required DraftVersionMetadata DraftVersion { get; init; }
    public required VersionMetadata PublishedVersion { get; init; }
}
