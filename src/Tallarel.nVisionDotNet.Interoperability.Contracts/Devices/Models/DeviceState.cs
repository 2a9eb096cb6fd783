namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

/// <summary>
/// Specifies state of device
/// </summary>
public enum DeviceState
{
    /// <summary>
    /// Device is operational
    /// </summary>
    Ok,

    /// <summary>
    /// The device is turned off or disconnected from the network
    /// </summary>
    Down,

    /// <summary>
    /// Device is operational, SMART status is warning
    /// </summary>
    Warning,

    /// <summary>
    /// Unknown device status - too few data in database
    /// </summary>
    Unknown
}
