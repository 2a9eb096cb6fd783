/*
 * A device's user sessions, together with its console session id and its device state.
 */
using System.Collections.Generic;

namespace Tallarel.HelpDesk.Domain.Model.Courier;

public class VncUserSessionsRes
{
    public int ConsoleSessionId { get; set; }

    public DeviceState DeviceState { get; set; }

    public IEnumerable<UserSession> Sessions { get; set; }
}
