/*
 * Extends VersionDetail with the draft's own Name and Description, both required.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

public class DraftVersionDetail : VersionDetail
{
    public required string Name { get; init; }
    public required string Description { get; init; }
}
