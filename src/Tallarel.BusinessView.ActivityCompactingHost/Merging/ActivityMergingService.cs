/*
 * Merges one user's activity into another by calling every registered merge processing service in
 * array order with the same target and source user ids.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal class ActivityMergingService : IActivityMergingService
{
    private readonly IActivityMergeProcessingService[] _processingServices;

    public ActivityMergingService(IActivityMergeProcessingService[] processingServices)
    {
        _processingServices = processingServices;
    }

    public void MergeUsers(int mergeUserToId, int mergedUserId)
    {
        foreach (var service in _processingServices)
        {
            service.MergeActivity(mergeUserToId, mergedUserId);
        }
    }
}
