/*
 * Result of SetUserInteractionModeAsync, echoing the VNCSessionKey and reporting success in a
 * boolean Result.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;
[DebuggerDisplay("VNCSessionKey = {VNCSessionKey,nq}, Result = {Result}")]
public class SetUserInteractionModeResponse
{
    public required string VNCSessionKey { get; init; }
    public required bool Result { get; init; }
}
