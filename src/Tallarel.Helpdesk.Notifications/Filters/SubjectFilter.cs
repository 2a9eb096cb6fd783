/*
 * Builds a predicate that keeps a notification whose Subject is in the given sequence; an empty
 * sequence keeps none.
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
    /// Keeps notifications whose subject is one of the given ones.
    /// </summary>
    public class SubjectFilter : IFilter<Notification>
    {
        private readonly IEnumerable<NotificationSubjectType> _subjects;

        public SubjectFilter(IEnumerable<NotificationSubjectType> subjects)
        {
            _subjects = subjects;
        }

        public Expression<Func<Notification, bool>> Filter
        {
            // The captured sequence is read when the query runs, so changes to it before then
            // change the result.
            get { return n => _subjects.Contains(n.Subject); }
        }
    }
}
