/*
 * Kinds of map tree node, numbered from 0 in declaration order.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

public enum MapNodeType
{
    Atlas,
    Map,
    Folder,
    Networks,
    CustomMaps,
    Departaments,
    SmartMaps
}
