/*
 * Names the five cleanup kinds used to look up strategies.
 */
namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    public enum CleanupType
    {
        ByDate,
        ByUser,
        Retention,
        All,
        Technical
    }
}
