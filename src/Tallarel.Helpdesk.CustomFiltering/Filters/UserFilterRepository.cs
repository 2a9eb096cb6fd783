/*
 * Builds deferred filter queries over the shared filtering context, so each query runs only when
 * enumerated, while the context is alive.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Data.Entity;
    using Tallarel.Helpdesk.DomainModel.CustomFiltering;
    using Tallarel.nVision.Web.DomainCore.Repository;

    internal class UserFilterRepository : IUserFilterRepository
    {
        private readonly ICustomFilteringContext _context;

        public UserFilterRepository(ICustomFilteringContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Folds the predicates into successive Where calls over filters with FilterType eagerly
        /// loaded, so the predicates combine as AND. An empty list returns every filter.
        /// </summary>
        public IQueryable<Filter> Get(IEnumerable<Expression<Func<Filter, bool>>> filters)
        {
            return filters.Aggregate(
                _context.Filters.Include(f => f.FilterType).AsQueryable(),
                (current, filter) => current.Where(filter));
        }

        /// <summary>
        /// Unlike Get, the results are not change-tracked and FilterType is not loaded.
        /// </summary>
        public IQueryable<Filter> GetAll()
        {
            return _context.Filters.AsNoTracking();
        }
    }
}
