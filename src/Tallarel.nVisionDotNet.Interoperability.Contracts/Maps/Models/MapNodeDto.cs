namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;

/// <summary>
/// Map tree node item
/// </summary>
public class MapNodeDto
{
    /// <summary>
    /// Gets or sets unique id of node. Could be <see langword="null"/> for <see cref="MapNodeType.Branch"/>. For other nodes <see cref="Id"/> points to appropriate nVision entity.
    /// </summary>
    public int? Id { get; init; }

    /// <summary>
    /// Gets or sets node type
    /// </summary>
    public required MapNodeType Type { get; init; }

    /// <summary>
    /// Gets or sets node displayed name
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets or sets whether you can access a node
    /// </summary>
    public required bool AccessAllowed { get; init; }

    /// <summary>
    /// Sub-branches of a node
    /// </summary>
    public ICollection<MapNodeDto> Nodes { get; init; }
}
