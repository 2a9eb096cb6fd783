/*
 * Merges one user's daily website activity rows into another user's rows. The source user's rows
 * are read in batches, moving forward by Id. For each source row, the target user's row with the
 * same StartOfUnit, Website_Id and Application_Id is looked up, and the pair goes to
 * ProcessActivities. The MergeActivityUnits override also widens the target's first and last
 * activity times. All changes are saved through the unit of work once, at the end.
 */
using Tallarel.BusinessView.Websites;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.Core.Domain;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal class UserDailyWebsiteActivityUnitsProcessingService
    : BaseActivityMergingService<int, UserDailyWebsiteActivity>, IActivityMergeProcessingService
{
    /// <summary>
    /// Used only for the single SaveChanges call after every batch has been processed.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork;

    public UserDailyWebsiteActivityUnitsProcessingService(IUnitOfWork unitOfWork,
        IUserDailyWebsiteActivityRepository userWebsiteActivityUnitRepository)
        : base(userWebsiteActivityUnitRepository, userWebsiteActivityUnitRepository)
    {
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Gives the base class the Id property as the row key; MergeActivity also pages on Id.
    /// </summary>
    protected override System.Linq.Expressions.Expression<System.Func<UserDailyWebsiteActivity, int>> PrimaryKeySelector => (x => x.Id);

    /// <summary>
    /// Same paging merge for daily website rows, matched on StartOfUnit, Website_Id and
    /// Application_Id.
    /// </summary>
    public void MergeActivity(int mergeUserToId, int mergedUserId)
    {
        // Null marks the first pass: the foreach runs over nothing, and the first batch is then
        // fetched.
        IEnumerable<UserDailyWebsiteActivity> activitiesToProcess = null;

        // Starting at -1 makes the first filter Id > -1, which admits every non-negative Id.
        var lastProcessedId = -1;
        // The loop stops when a fetched batch comes back empty.
        while (activitiesToProcess == null || activitiesToProcess.Any())
        {
            foreach (var activityToMerge in activitiesToProcess ?? Enumerable.Empty<UserDailyWebsiteActivity>())
            {
                // This is null when the target user has no matching row, and that null is passed
                // on as is.
                var activityToExpand = GetActivitiesToMerge(mergeUserToId, a => a.StartOfUnit == activityToMerge.StartOfUnit && a.Website_Id == activityToMerge.Website_Id && a.Application_Id == activityToMerge.Application_Id)
                    .FirstOrDefault();

                lastProcessedId = activityToMerge.Id;
                ProcessActivities(activityToMerge, activityToExpand, mergeUserToId);
            }
            // Paging resumes after the last handled row: if a batch ends at Id 57, the next one
            // asks for Id > 57.
            var toMergeBatch = GetActivitiesToMerge(mergedUserId, x => x.Id > lastProcessedId)
                .Take(_bulkSize).ToList();

            activitiesToProcess = toMergeBatch;
        }
        _unitOfWork.SaveChanges();
    }

    /// <summary>
    /// Besides the summed Duration, the target's activity span is widened to the earliest first and
    /// latest last activity of both rows.
    /// </summary>
    protected override void MergeActivityUnits(UserDailyWebsiteActivity activityToMerge, UserDailyWebsiteActivity activityToExpand)
    {
        base.MergeActivityUnits(activityToMerge, activityToExpand);
        // Without a matching target row there is no span to widen.
        if (activityToExpand != null)
        {
            // For example, a target span from 9 to 17 merged with a source span from 8 to 18
            // becomes 8 to 18.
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
