/*
 * Value type that names what kind of filter something is: a Subject plus at most one nullable
 * sub-type per subject. Each typed constructor sets Subject and the one matching member and leaves
 * the other five null. Equality and hashing compare all seven properties by value. This matters
 * because every filter builds a new instance each time its FilterType property is read, so
 * comparing references would never match two reads.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public class FilterType : IEqualityComparer<FilterType>
    {
        public ArticleFilterType? ArticleFilterType { get; set; }
        public AutomationFilterType? AutomationFilterType { get; set; }
        public NotificationFilterType? NotificationFilterType { get; set; }
        public FilterSubject Subject { get; set; }
        public TicketAssignmentFilterType? TicketAssignmentFilterType { get; set; }
        public TicketEventFilterType? TicketEventFilterType { get; set; }
        public TicketFilterType? TicketFilterType { get; set; }

        /// <summary>
        /// Leaves Subject at its default value and every sub-type null; all properties have public
        /// setters, so callers may fill them in afterwards.
        /// </summary>
        public FilterType() { }

        public FilterType(TicketFilterType ticketFilterType)
        {
            Subject = FilterSubject.Ticket;
            TicketFilterType = ticketFilterType;
        }

        public FilterType(ArticleFilterType articleFilterType)
        {
            Subject = FilterSubject.Article;
            ArticleFilterType = articleFilterType;
        }

        public FilterType(TicketAssignmentFilterType ticketAssignmentFilterType)
        {
            Subject = FilterSubject.TicketAssignment;
            TicketAssignmentFilterType = ticketAssignmentFilterType;
        }

        public FilterType(TicketEventFilterType ticketEventFilterType)
        {
            Subject = FilterSubject.TicketEvent;
            TicketEventFilterType = ticketEventFilterType;
        }

        public FilterType(AutomationFilterType automationFilterType)
        {
            Subject = FilterSubject.Automation;
            AutomationFilterType = automationFilterType;
        }

        public FilterType(NotificationFilterType notificationFilterType)
        {
            Subject = FilterSubject.Notification;
            NotificationFilterType = notificationFilterType;
        }

        /// <summary>
        /// The same instance, or both null, is equal, and exactly one null is unequal. Otherwise
        /// every property must match, with two nulls counting as a match. For example, two separate
        /// new FilterType(ArticleFilterType.Category) instances are equal, while a filter with
        /// another subject and that same sub-type value is not.
        /// </summary>
        public bool Equals(FilterType x, FilterType y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x == null || y == null)
                return false;

            return x.Subject == y.Subject
                  && x.TicketFilterType == y.TicketFilterType
                  && x.ArticleFilterType == y.ArticleFilterType
                  && x.TicketAssignmentFilterType == y.TicketAssignmentFilterType
                  && x.TicketEventFilterType == y.TicketEventFilterType
                  && x.AutomationFilterType == y.AutomationFilterType
                  && x.NotificationFilterType == y.NotificationFilterType;
        }

        public override bool Equals(object obj)
        {
            return Equals(this, obj as FilterType);
        }

        public int GetHashCode(FilterType obj)
        {
            // XOR of the seven hash codes, where an empty nullable contributes 0, so a typed
            // instance hashes to its Subject hash XOR its one set sub-type hash; this stays
            // consistent with Equals, since equal instances hash alike.
            return obj.Subject.GetHashCode()
                   ^ obj.TicketFilterType.GetHashCode()
                   ^ obj.ArticleFilterType.GetHashCode()
                   ^ obj.TicketAssignmentFilterType.GetHashCode()
                   ^ obj.TicketEventFilterType.GetHashCode()
                   ^ obj.AutomationFilterType.GetHashCode()
                   ^ obj.NotificationFilterType.GetHashCode();
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }
    }
}
