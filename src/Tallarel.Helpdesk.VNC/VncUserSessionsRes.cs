/*
 * Device state, user sessions and console session id; Sessions stays null until assigned.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.VNC.Remote;

namespace Tallarel.Helpdesk.VNC
{
    public class VncUserSessionsRes
    {
        public DeviceState DeviceState { get; set; }

        public IEnumerable<UserSession> Sessions { get; set; }

        public int ConsoleSessionId { get; set; }
    }
}
