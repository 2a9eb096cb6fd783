/*
 * Request that starts a session from a QuickHelpToken rather than from a device and session id.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;


[DebuggerDisplay("QuickHelpToken = {QuickHelpToken,nq}")]
public class StartQuickHelpSessionRequest : RequestBase
{
	public required string QuickHelpToken { get; init; }
}
