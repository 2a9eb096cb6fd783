/*
 * Merges one user's per-unit website activity rows into another user's rows. The source rows are
 * fetched in batches of _bulkSize, moving forward by Id, and each one is paired with the target
 * row that has the same StartOfUnit, Website_Id and Application_Id, or with null if there is none.
 * Changes are saved once, after the last batch.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Websites;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal class UserWebsiteActivityUnitsProcessingService
    : BaseActivityMergingService<int, UserWebsiteActivityUnit>, IActivityMergeProcessingService
{
    private readonly IUnitOfWork _unitOfWork;

    public UserWebsiteActivityUnitsProcessingService(IUnitOfWork unitOfWork, 
        IUserWebsiteActivityUnitRepository userWebsiteActivityUnitRepository)
        :base(userWebsiteActivityUnitRepository, userWebsiteActivityUnitRepository)
    {
        _unitOfWork = unitOfWork;
    }

    protected override System.Linq.Expressions.Expression<System.Func<UserWebsiteActivityUnit, int>> PrimaryKeySelector => (x => x.Id);

    /// <summary>
    /// Same paging merge for per-unit website rows, matched on StartOfUnit, Website_Id and
    /// Application_Id; matched rows only sum Duration.
    /// </summary>
    public void MergeActivity(int mergeUserToId, int mergedUserId)
    {
        // Null forces one empty pass, so the first batch is fetched inside the loop.
        IEnumerable<UserWebsiteActivityUnit> activitiesToProcess = null;

        // -1 lets the first Id > lastProcessedId filter admit every non-negative Id.
        var lastProcessedId = -1;
        while (activitiesToProcess == null || activitiesToProcess.Any())
        {
            foreach (var activityToMerge in activitiesToProcess ?? Enumerable.Empty<UserWebsiteActivityUnit>())
            {
                var activityToExpand = GetActivitiesToMerge(mergeUserToId, 
                    a => a.StartOfUnit == activityToMerge.StartOfUnit && a.Website_Id == activityToMerge.Website_Id && a.Application_Id == activityToMerge.Application_Id)
                    .FirstOrDefault();

                // Set before processing so the next batch starts after this row.
                lastProcessedId = activityToMerge.Id;
                ProcessActivities(activityToMerge, activityToExpand, mergeUserToId);
            }
            var toMergeBatch = GetActivitiesToMerge(mergedUserId, x => x.Id > lastProcessedId)
                .Take(_bulkSize).ToList();

            activitiesToProcess = toMergeBatch;
        }
        // One save covers every batch, so nothing is written before the loop finishes.
        _unitOfWork.SaveChanges();
    }
}
