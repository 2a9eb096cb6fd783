/*
 * Lists importance levels, numbered from Critical (0) up to Low (3).
 */
namespace Tallarel.SecurityDashboard.Shared.Network
{
    public enum EventImportance
    {
        Critical,
        Important,
        Normal,
        Low
    }
}
