namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Common;

/// <summary>
/// General error codes
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// Device identified by given identifier not found in database
    /// </summary>
    DeviceNotFound,
    DeviceIdsMustBeUnique,
}
