/*
 * A merge service moves activities from a merged user to the target user, using per-type
 * processors.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Merging
{
    internal interface IActivityMergeProcessingService
    {
        void MergeActivity(int mergeUserToId, int mergedUserId);
    }

    public interface IActivityMergingService
    {
        void MergeUsers(int mergeUserToId, int mergedUserId);
    }
}
