/*
 * Recursive map tree node; Id and Nodes are optional, so walkers must accept a null id and null
 * children.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class MapNode
    {
        public int? Id { get; init; }
        public required MapNodeType Type { get; init; }
        public required string Name { get; init; }
        public required bool AccessAllowed { get; init; }
        public ICollection<MapNode>? Nodes { get; init; }

    }
}
