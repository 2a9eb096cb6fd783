/*
 * Adds the draft's required Name and Description to VersionMetadata's version fields.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class DraftVersionMetadata : VersionMetadata
{
    public required string Name { get; init; }
    public required string Description { get; init; }
}
