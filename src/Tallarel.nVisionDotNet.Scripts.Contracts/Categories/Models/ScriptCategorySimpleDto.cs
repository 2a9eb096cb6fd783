/*
 * Compact category summary with a Deleted flag, lacking the scripts and audit fields of
 * ScriptCategoryDto.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;

public class ScriptCategorySimpleDto
{
    public required Guid Id { get; init; }

    public required string Name { get; init; }

    public required bool IsDefault { get; init; }

    public required bool Deleted { get; init; }
}
