/*
 * Holds a version's number, author and creation time without content, and is the base of
 * DraftVersionMetadata.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class VersionMetadata
{
    public required int VersionNumber { get; init; }
    public required UserDto CreatedBy { get; init; }
    public required DateTime CreatedAt { get; init; }
}
