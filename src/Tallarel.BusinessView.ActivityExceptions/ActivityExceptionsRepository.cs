/*
 * Wraps the context's ActivityExceptions set as a repository: Add, Delete and RemoveRange stage
 * changes on that set, and none of these methods saves them. Lookups run as queries against the
 * set, and the filtered Get builds on GetAll.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public class ActivityExceptionsRepository : IActivityExceptionsRepository
    {
        private readonly IActivityExceptionsContext _activityExceptionsContext;

        public ActivityExceptionsRepository(IActivityExceptionsContext activityExceptionsContext)
        {
            _activityExceptionsContext = activityExceptionsContext;
        }

        public void Add(ActivityException newEntity)
        {
            // A GroupId of 0 is rejected before the entity reaches the set, with
            // ArgumentNullException given as the exception type.
            Require.IsTrue<ArgumentNullException>(newEntity.GroupId != 0);
            _activityExceptionsContext.ActivityExceptions.Add(newEntity);
        }

        public void Delete(Guid id)
        {
            // Going through Get means an unknown id raises NotFoundException instead of passing
            // null to Remove.
            var activityException = Get(id);
            _activityExceptionsContext.ActivityExceptions.Remove(activityException);
        }

        public ActivityException Get(Guid pkey)
        {
            var activityException = _activityExceptionsContext.ActivityExceptions.FirstOrDefault(exc => exc.Id == pkey);

            if (activityException == null)
            {
                throw new NotFoundException<ActivityException>(pkey, ExceptionType.Undefined);
            }

            return activityException;
        }

        public IOrderedQueryable<ActivityException> Get(
            IEnumerable<IFilter<ActivityException>> filters,
            IOrder<ActivityException> ordering)
        {
            var query = this.GetAll();

            if (filters != null)
            {
                // Each filter wraps the previous query, so two filters give
                // GetAll().Where(f1).Where(f2), and a row must match both; null filters skip this
                // step.
                query = filters.Aggregate(
                    query,
                    (current, filter) => current.Where(filter.Filter));
            }

            // The ordering is used without a null check, so callers must supply one.
            return ordering.Order(query);
        }

        public IQueryable<ActivityException> GetAll()
        {
            // The set is returned as a deferred query, so callers can keep composing it.
            return _activityExceptionsContext.ActivityExceptions;
        }

        public void RemoveRange(IEnumerable<ActivityException> entities)
        {
            _activityExceptionsContext.ActivityExceptions.RemoveRange(entities);
        }
    }
}
