/*
 * Moves a source user's application activity units onto a target user, page by page. A source unit
 * whose StartOfUnit and Application_Id match a target unit is added into that unit and deleted,
 * and any other unit is reassigned. One SaveChanges after the last page saves all changes.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal class UserApplicationActivityUnitsProcessingService
    : BaseActivityMergingService<int, UserApplicationActivityUnit>, IActivityMergeProcessingService
{
    private readonly IUnitOfWork _unitOfWork;

    public UserApplicationActivityUnitsProcessingService(IUnitOfWork unitOfWork, 
        IUserApplicationActivityUnitRepository userApplicationActivityUnitRepository)
        :base(userApplicationActivityUnitRepository, userApplicationActivityUnitRepository)
    {
        _unitOfWork = unitOfWork;
    }

    protected override System.Linq.Expressions.Expression<System.Func<UserApplicationActivityUnit, int>> PrimaryKeySelector => (x => x.Id);

    public void MergeActivity(int mergeUserToId, int mergedUserId)
    {
        IEnumerable<UserApplicationActivityUnit> activitiesToProcess = null;

        // Keyset paging: each page asks for source ids above the last one handled. With pages of
        // 10 and ids 1 to 23, pages start after -1, 10, 20 and 23, and that fourth, empty page
        // ends the loop.
        var lastProcessedId = -1;
        // A null list marks the first pass, which only fetches the first page.
        while (activitiesToProcess == null || activitiesToProcess.Any())
        {
            foreach (var activityToMerge in activitiesToProcess ?? Enumerable.Empty<UserApplicationActivityUnit>())
            {
                var activityToExpand = GetActivitiesToMerge(mergeUserToId, 
                    a => a.StartOfUnit == activityToMerge.StartOfUnit && a.Application_Id == activityToMerge.Application_Id)
                    .FirstOrDefault();

                lastProcessedId = activityToMerge.Id;
                ProcessActivities(activityToMerge, activityToExpand, mergeUserToId);
            }
            var toMergeBatch = GetActivitiesToMergeBatch(mergedUserId, lastProcessedId);

            activitiesToProcess = toMergeBatch;
        }
        _unitOfWork.SaveChanges();
    }

    private List<UserApplicationActivityUnit> GetActivitiesToMergeBatch(int mergedUserId, int lastProcessedId)
    {
        return GetActivitiesToMerge(mergedUserId, x => x.Id > lastProcessedId)
            .Take(_bulkSize).ToList();
    }
}
