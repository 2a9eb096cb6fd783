using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

/// <summary>
/// nVision application modules
/// </summary>
[Flags]
[SuppressMessage("Naming", "CA1720:Identifier contains type name", Justification = "nVision Module is a keystring")]
public enum NVisionModule
{
    /// <summary>
    /// nVision Network Activity module
    /// </summary>
    Network          = 1 << 0,

    /// <summary>
    /// nVision Inventory module
    /// </summary>
    Inventory        = 1 << 1,

    /// <summary>
    /// nVision Users module
    /// </summary>
    Users            = 1 << 2,

    /// <summary>
    /// nVision DataGuard module
    /// </summary>
    DataGuard        = 1 << 3,

    /// <summary>
    /// nVision Helpdesk module
    /// </summary>
    Helpdesk         = 1 << 4,

    /// <summary>
    /// nVision SmartTime module
    /// </summary>
    SmartTime        = 1 << 5
}
