/*
 * Lists alert states. Open is 0, so a default AlertStatus is Open.
 */
namespace Tallarel.SecurityDashboard.Shared.Network
{
    public enum AlertStatus
    {
        Open,
        Closed
    }
}
