using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Notifications.Filters
{
    /// <summary>
    /// Keeps notifications created at or after the start of the chosen window.
    /// </summary>
    public class DateFilter : IFilter<Notification>
    {
        private readonly DateFilterType _dateFilterType;

        public DateFilter(DateFilterType dateFilterType)
        {
            _dateFilterType = dateFilterType;
        }

        public Expression<Func<Notification, bool>> Filter
        {
            get
            {
                // The window start is taken each time Filter is read.
                var sinceDate = _dateFilterType.GetSinceDate();
                return n => n.CreationDate >= sinceDate;
            }
        }
    }
}
