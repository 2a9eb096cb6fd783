/*
 * Session modes as consecutive values 1 to 5; no member has the value zero.
 */
namespace Tallarel.Helpdesk.VNC.Remote
{
    public enum VncSessionMode
    {
        ViewOnly = 0x00000001,
        ConcurrentAccess = 0x00000002,
        BlockUserMouse = 0x00000003,
        BlockUserKeyboard = 0x00000004,
        BlockUserMouseAndKeyboard = 0x00000005
    }
}
