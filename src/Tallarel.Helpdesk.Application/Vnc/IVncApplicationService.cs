using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.VNC;
using Tallarel.Helpdesk.VNC.Remote;

namespace Tallarel.Helpdesk.Application.Vnc
{
    /// <summary>
    /// Remote desktop sessions on a device, each call made for the given user.
    /// </summary>
    public interface IVncApplicationService
    {
        /// <summary>
        /// Get all VNC sessions available to user. Retriev them from DeviceSystem
        /// </summary>
        /// <param name="deviceId">Device id for user start session on</param>
        /// <param name="userContext">Current logged in user</param>
        VncUserSessionsRes GetSessions(string deviceId, User userContext);

        /// <summary>
        /// Start vnc device sesion and retrieve connection port and auth code to connect.
        /// </summary>
        /// <param name="deviceId">Device id for user start session on</param>
        /// <param name="sessionId">Session id for user is going to connect</param>
        /// <param name="userContext">Current logged in user</param>
        string StartSession(string deviceId, int sessionId, User userContext);

        /// <summary>
        /// Change user's session mode
        /// </summary>
        /// <param name="deviceId">Device id for user start session on</param>
        /// <param name="mode">Session mode should be changed to</param>
        bool SetSessionMode(string deviceId, VncSessionMode mode, User userContext);
    }
}
