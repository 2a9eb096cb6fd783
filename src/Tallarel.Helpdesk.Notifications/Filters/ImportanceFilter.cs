/*
 * Builds a predicate that keeps a notification whose ImportanceType is in the given sequence; an
 * empty sequence keeps none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Notifications.Filters
{
    /// <summary>
    /// Keeps notifications of one of the given importances.
    /// </summary>
    public class ImportanceFilter : IFilter<Notification>
    {
        private readonly IEnumerable<ImportanceType> _importances;

        public ImportanceFilter(IEnumerable<ImportanceType> importances)
        {
            _importances = importances;
        }

        public Expression<Func<Notification, bool>> Filter
        {
            // The expression captures the field, so the sequence is enumerated when the query is
            // evaluated, not when the filter is built.
            get { return n => _importances.Contains(n.ImportanceType); }
        }
    }
}
