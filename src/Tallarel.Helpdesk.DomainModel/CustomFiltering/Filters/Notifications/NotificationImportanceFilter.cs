/*
 * Notification filter holding one importance level, reported as the Notification subject with the
 * Importance sub-type. Only the public constructor sets the level; the protected parameterless one
 * leaves it at its enum default.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications
{
    public class NotificationImportanceFilter : Filter
    {
        public override FilterType FilterType => new FilterType(NotificationFilterType.Importance);
        public ImportanceType ImportanceType { get; private set; }

        public NotificationImportanceFilter(ImportanceType importanceType)
        {
            ImportanceType = importanceType;
        }

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once ArrangeTypeModifiers
        protected NotificationImportanceFilter()
        {
        }
    }
}
