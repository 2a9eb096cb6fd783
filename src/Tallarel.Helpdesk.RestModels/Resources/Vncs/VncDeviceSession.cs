/*
 * Pairs a VNC device session with a session id and a ticket Guid, and names a session mode by its
 * integer id.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources.Vncs
{
    public class VncDeviceSession
    {
        public int Id { get; set; }

        public int SessionId { get; set; }

        public Guid TicketId { get; set; }
    }

    public class VncSessionMode
    {
        public int Id { get; set; }

        public string SessionMode { get; set; }
    }
}
