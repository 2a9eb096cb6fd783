/*
 * One user session on a device: its numeric identifier and user name.
 */
namespace Tallarel.Helpdesk.VNC
{
    public class UserSession
    {
        public int SessionId { get; set; }

        public string UserName { get; set; }
    }
}
