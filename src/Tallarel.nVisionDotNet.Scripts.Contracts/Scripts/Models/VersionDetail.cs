/*
 * Describes one script version by its number, author, creation time and content, and is the base
 * of DraftVersionDetail.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class VersionDetail
{
    public required int VersionNumber { get; init; }
    public required UserDto CreatedBy { get; init; }
    public required DateTime CreatedAt { get; init; }
    public required string Content { get; init; }
}
