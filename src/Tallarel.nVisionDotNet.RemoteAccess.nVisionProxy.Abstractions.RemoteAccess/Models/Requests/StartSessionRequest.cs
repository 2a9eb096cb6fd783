/*
 * Request that starts remote access on a chosen session of a device.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;

[DebuggerDisplay("DeviceId = {DeviceId}, SessionId = {SessionId}")]
public class StartSessionRequest : RequestBase
{
    public required int DeviceId { get; init; }
    /// <summary>
    /// SessionId and SessionUserSid match the same-named fields of a listed Session.
    /// </summary>
    public required long SessionId { get; init; }
    public required string SessionUserSid { get; init; }
}
