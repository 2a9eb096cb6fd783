/*
 * Shared helpers for moving one user's activity rows onto another user. They query a user's rows
 * in primary-key order and either fold each source row into a matching target row or reassign it.
 * Subclasses supply the key selector, choose the matching target row and may extend how two rows
 * are combined.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.ActivityCompactingHost.Merging;

internal abstract class BaseActivityMergingService<TPKey, TEntity>
    where TEntity : class, IActivityUnit, IEntity<TPKey>
{
    /// <summary>
    /// Number of source rows that subclasses fetch per page.
    /// </summary>
    protected readonly int _bulkSize = 10;
    protected readonly IReadingAllRepository<TPKey, TEntity> _userActivityReadingRepository;
    protected readonly IRemovingRepository<int> _userActivityRemovingRepository;

    internal BaseActivityMergingService(IReadingAllRepository<TPKey, TEntity> userActivityReadingRepository,
    IRemovingRepository<int> userActivityRemovingRepository)
    {
        _userActivityReadingRepository = userActivityReadingRepository;
        _userActivityRemovingRepository = userActivityRemovingRepository;
    }

    protected IQueryable<TEntity> GetActivitiesToMerge(int userId, Expression<Func<TEntity, bool>> filteringExpression)
    {
        var activitiesToMerge = _userActivityReadingRepository.GetAll()
            .Where(a => a.UserId == userId)
            .Where(filteringExpression)
            .OrderBy(PrimaryKeySelector);
        return activitiesToMerge;
    }

    protected virtual void MergeActivityUnits(TEntity activityToMerge, TEntity activityToExpand)
    {
        activityToExpand.Duration += activityToMerge.Duration;
    }

    protected abstract Expression<Func<TEntity, int>> PrimaryKeySelector { get; }


    protected void ProcessActivities(TEntity activityToMerge, TEntity activityToExpand, int mergedToUserId)
    {
        if (activityToExpand != null)
        {
            // Source rows are deleted by int id, so entities must also implement IEntity<int>; the
            // id is read before merging.
            var idToRemove = ((IEntity<int>)(object)activityToMerge).Id;
            MergeActivityUnits(activityToMerge, activityToExpand);
            _userActivityRemovingRepository.Delete(idToRemove);
        }
        else
        {
            // With no matching target row, the source row is kept and only moved to the target
            // user.
            activityToMerge.UserId = mergedToUserId;
        }
    }
}
