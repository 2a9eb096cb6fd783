namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;

/// <summary>
/// Types of network map nodes
/// </summary>
public enum MapNodeType
{
    /// <summary>
    /// One of the tenants on the same Nmap, usually a domain / workgroup
    /// </summary>
    Atlas,

    /// <summary>
    /// A device
    /// </summary>
    Map,

    /// <summary>
    /// An administrator defined device group
    /// </summary>
    Folder,

    /// <summary>
    /// All devices
    /// </summary>
    Networks,

    /// <summary>
    /// User defined custom maps
    /// </summary>
    CustomMaps,

    /// <summary>
    /// User defined departments
    /// </summary>
    Departments,

    /// <summary>
    /// Network inventory - grouping devices by running same operating system 
    /// </summary>
    SmartMaps
}
