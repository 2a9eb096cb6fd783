/*
 * Remote VNC operations per device: start a session, list user sessions, set the session mode.
 */
namespace Tallarel.Helpdesk.VNC.Remote
{
    public interface IVncRemoteModule
    {
        StartVncSessionRes StartDirectVncSession(string deviceId, string password, int sessionId);

        VncUserSessionsRes GetUserSessions(string deviceId);

        bool SetVncSessionMode(string deviceId, int sessionMode);
    }
}
