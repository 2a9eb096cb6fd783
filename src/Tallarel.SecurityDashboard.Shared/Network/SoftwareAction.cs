/*
 * Lists software change actions. ParseEnum ignores case, so "Installed" yields installed.
 */
namespace Tallarel.SecurityDashboard.Shared.Network
{
    public enum SoftwareAction
    {
        installed,
        uninstalled
    }
}
