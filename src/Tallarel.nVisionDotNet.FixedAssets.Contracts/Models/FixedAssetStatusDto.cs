/*
 * Describes a fixed asset status with its sort order, description, display text, integer color and
 * whether it is the default status.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetStatusDto
{
    public required int Id { get; init; }

    public required int Order { get; init; }

    public required string Description { get; init; }

    public required string Text { get; init; }

    public required int Color { get; init; }

    public required bool Default { get; init; }
}
