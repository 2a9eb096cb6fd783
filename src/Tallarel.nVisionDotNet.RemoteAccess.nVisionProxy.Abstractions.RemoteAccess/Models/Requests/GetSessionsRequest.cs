/*
 * Request for GetSessionsAsync, naming the device whose sessions are listed by its integer
 * DeviceId.
 */
using System.Diagnostics;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;


/// <summary>
/// The debugger view shows only DeviceId, leaving out the token and DisableCache.
/// </summary>
[DebuggerDisplay("DeviceId = {DeviceId}")]
public class GetSessionsRequest : RequestBase
{
    public required int DeviceId { get; init; }

    /// <remarks>
    /// Not used anymore
    /// </remarks>
    public bool DisableCache { get; init; }
}
