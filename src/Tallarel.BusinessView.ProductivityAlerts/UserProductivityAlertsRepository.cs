/*
 * Wraps the alert context's set for adding and looking up alerts. Add only stages an entity in the
 * context, and nothing in this class saves it, so persistence depends on whoever commits that
 * context.
 */
using Tallarel.BusinessView.ProductivityAlerts.Context;
using System;
using System.Linq;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using Tallarel.nVision.Web.DomainCore.Repository;

using System.Data.Entity;

namespace Tallarel.BusinessView.ProductivityAlerts
{
    public class UserProductivityAlertsRepository : IUserProductivityAlertsRepository
    {
        private readonly IUserProductivityAlertsContext _productivityAlertsContext;

        public UserProductivityAlertsRepository(IUserProductivityAlertsContext userProductivityAlertsContext)
        {
            _productivityAlertsContext = userProductivityAlertsContext;
        }

        public void Add(UserProductivityAlert newEntity)
        {
            _productivityAlertsContext.UserProductivityAlerts.Add(newEntity);
        }

        /// <summary>
        /// Returns null when no alert has the given id; the lookup runs as a query against the set.
        /// </summary>
        public UserProductivityAlert Get(Guid pkey)
        {
            return _productivityAlertsContext.UserProductivityAlerts
                .FirstOrDefault(productivityAlert => productivityAlert.Id == pkey);
        }

        /// <summary>
        /// Eager-loads each alert's User so callers can read it without separate loads; the result
        /// stays a query that callers can filter further before it runs.
        /// </summary>
        public IQueryable<UserProductivityAlert> GetAll()
        {
            return _productivityAlertsContext.UserProductivityAlerts.Include(a => a.User);
        }
    }
}
