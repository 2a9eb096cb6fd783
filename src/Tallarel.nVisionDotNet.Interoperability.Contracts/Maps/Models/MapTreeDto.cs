namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;

/// <summary>
/// Map tree
/// </summary>
public class MapTreeDto
{
    /// <summary>
    /// Nodes of tree
    /// </summary>
    public required ICollection<MapNodeDto> Nodes { get; init; }
}
