using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

/// <summary>
/// Specifies SMART status
/// </summary>
[SuppressMessage("Naming", "CA1720:Identifier contains type name", Justification = "SMART Status is a term from the industry")]
public enum SmartStatus
{
    /// <summary>
    /// SMART status unknown
    /// </summary>
    Unknown,

    /// <summary>
    /// SMART status: OK
    /// </summary>
    Ok,

    /// <summary>
    /// SMART status: Warning
    /// </summary>
    Warning
}
