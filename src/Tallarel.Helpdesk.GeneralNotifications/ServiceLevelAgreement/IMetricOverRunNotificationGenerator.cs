/*
 * Declares a one-method contract for creating a notification from an SLA metric and ticket.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.GeneralNotifications.ServiceLevelAgreement
{
    public interface IMetricOverRunNotificationGenerator
    {
        /// <summary>
        /// Returns nothing, so implementations must handle the created notification themselves.
        /// </summary>
        void CreateNotification(Metric metric, Ticket ticket);
    }
}
