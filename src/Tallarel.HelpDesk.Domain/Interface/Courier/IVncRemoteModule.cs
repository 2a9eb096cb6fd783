using Tallarel.HelpDesk.Domain.Model.Courier;

namespace Tallarel.HelpDesk.Domain.Interface.Courier
{
    public interface IVncRemoteModule
    {
        /// <summary>
        /// Will gather device's VNC sessions (i.e. active Windows' user sessions), assigned to specified user
        /// </summary>
        /// <param name="userId">id of the user whose sessions will be returned</param>
        /// <param name="deviceId">device's id</param>
        /// <returns>VNC session information structure, containing details and error code in case operation failed</returns>
        VncUserSessionsRes GetUserSessions(int userId, int deviceId);

        /// <summary>
        /// Set VNC session's mode
        /// </summary>
        /// <param name="deviceId">id of the device on which VNC session is active</param>
        /// <param name="sessionMode">new mode</param>
        /// <returns>true if operation succeeded, false if failed (check logs on device that session belongs to)</returns>
        bool SetVncSessionMode(int deviceId, int sessionMode);
        
        /// <summary>
        /// Connect to VNC session directly, bypassing confirmation window on endpoint
        /// </summary>
        /// <param name="userId">id of user that requests VNC connection (used for VncActivity)</param>
        /// <param name="deviceId">id of the device, on which session is active</param>
        /// <param name="password">desired password for the VNC connection</param>
        /// <param name="sessionId">id of the VNC session</param>
        /// <returns>VNC connection reference string, which could be passed to VNC client, or error, or denial reason (device.log will contain denial reason, even if user didn't confirm)</returns>
        StartVncSessionRes StartDirectVncSession(int userId, int deviceId, string password, int sessionId);
    }
    
    public enum VncSessionMode
    {
        /// <summary>
        /// Values start at 1, so 0 is never a valid mode.
        /// </summary>
        ViewOnly = 1,
        ConcurrentAccess = 2,
        BlockUserMouse = 3,
        BlockUserKeyboard = 4,
        BlockUserMouseAndKeyboard = 5
    }
}
