/*
 * Device reachability states; Up is zero, the default for unset values.
 */
namespace Tallarel.Helpdesk.VNC
{
    public enum DeviceState
    {
        Up = 0,
        Down = 1
    }
}
