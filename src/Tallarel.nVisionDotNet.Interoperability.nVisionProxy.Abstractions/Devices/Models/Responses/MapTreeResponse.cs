/*
 * Holds the top-level map nodes in one required collection.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class MapTreeResponse
    {
        public required ICollection<MapNode> Nodes { get; init; }
    }
}
