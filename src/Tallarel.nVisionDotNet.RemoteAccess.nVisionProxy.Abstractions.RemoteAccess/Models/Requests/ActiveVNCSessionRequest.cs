/*
 * Request for calls on an existing VNC session, keyed by VNCSessionKey plus the inherited
 * SessionToken.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
[DebuggerDisplay("VNCSessionKey = {VNCSessionKey,nq}")]
public class ActiveVNCSessionRequest : RequestBase
{
    public required string VNCSessionKey { get; init; }
}
