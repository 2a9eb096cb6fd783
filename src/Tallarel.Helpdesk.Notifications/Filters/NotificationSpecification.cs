using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Notifications.Filters
{
    /// <summary>
    /// Each value that is set adds one filter; filters are combined with AND, so a null value
    /// imposes no restriction.
    /// </summary>
    public class NotificationSpecification : ISpecification<Notification>
    {
        public NotificationSubjectType[] Subject { get; set; }
        public ImportanceType[] Importance { get; set; }
        public DateFilterType? Date { get; set; }

        public IEnumerable<IFilter<Notification>> AsEnumerableFilters()
        {
            if (Subject != null)
            {
                yield return new SubjectFilter(Subject);
            }

            if (Importance != null)
            {
                yield return new ImportanceFilter(Importance);
            }

            if (Date != null)
            {
                yield return new DateFilter(Date.Value);
            }
        }
    }
}
