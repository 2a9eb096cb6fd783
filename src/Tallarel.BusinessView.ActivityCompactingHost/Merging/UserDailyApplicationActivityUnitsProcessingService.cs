/*
 * Moves a source user's daily application activity rows onto a target user in pages of source ids,
 * matching target rows by StartOfUnit and Application_Id. A match is combined by adding durations
 * and widening the activity span, and then the source row is deleted; unmatched rows are
 * reassigned. One SaveChanges at the end saves everything.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal class UserDailyApplicationActivityUnitsProcessingService
    : BaseActivityMergingService<int, UserDailyApplicationActivity>, IActivityMergeProcessingService
{
    private readonly IUnitOfWork _unitOfWork;

    public UserDailyApplicationActivityUnitsProcessingService(IUnitOfWork unitOfWork,
        IUserDailyApplicationActivityRepository userApplicationActivityUnitRepository)
        : base(userApplicationActivityUnitRepository, userApplicationActivityUnitRepository)
    {
        _unitOfWork = unitOfWork;
    }

    protected override System.Linq.Expressions.Expression<System.Func<UserDailyApplicationActivity, int>> PrimaryKeySelector => (x => x.Id);

    public void MergeActivity(int mergeUserToId, int mergedUserId)
    {
        IEnumerable<UserDailyApplicationActivity> activitiesToProcess = null;

        // Starts below any id, so the first page begins with the lowest source id; a null list
        // marks the first pass, which fetches without processing.
        var lastProcessedId = -1;
        while (activitiesToProcess == null || activitiesToProcess.Any())
        {
            foreach (var activityToMerge in activitiesToProcess ?? Enumerable.Empty<UserDailyApplicationActivity>())
            {
                var activityToExpand = GetActivitiesToMerge(mergeUserToId,
                    a => a.StartOfUnit == activityToMerge.StartOfUnit && a.Application_Id == activityToMerge.Application_Id)
                    .FirstOrDefault();

                lastProcessedId = activityToMerge.Id;
                ProcessActivities(activityToMerge, activityToExpand, mergeUserToId);
            }
            // Next page: up to 10 source rows with ids above the last one handled; an empty page
            // ends the loop.
            var toMergeBatch = GetActivitiesToMerge(mergedUserId, x => x.Id > lastProcessedId)
                .Take(_bulkSize).ToList();

            activitiesToProcess = toMergeBatch;
        }
        _unitOfWork.SaveChanges();
    }

    protected override void MergeActivityUnits(UserDailyApplicationActivity activityToMerge, UserDailyApplicationActivity activityToExpand)
    {
        base.MergeActivityUnits(activityToMerge, activityToExpand);
        // A null source DurationWithoutWebsites leaves the target unchanged, while a null target
        // value counts as 0, so a target of null plus a source of 30 gives 30.
        if (activityToMerge.DurationWithoutWebsites != null)
        {
            activityToExpand.DurationWithoutWebsites = activityToExpand.DurationWithoutWebsites.GetValueOrDefault() + activityToMerge.DurationWithoutWebsites.Value;
        }
        if (activityToExpand != null)
        {
            // The combined row spans both rows, with the earliest FirstActivity and the latest
            // LastActivity; a target of 9:00–17:00 and a source of 8:30–16:00 give 8:30–17:00.
            if (activityToExpand.FirstActivity > activityToMerge.FirstActivity)
            {
                activityToExpand.FirstActivity = activityToMerge.FirstActivity;
            }
            if (activityToExpand.LastActivity < activityToMerge.LastActivity)
            {
                activityToExpand.LastActivity = activityToMerge.LastActivity;
            }
        }


    }

}
