/*
 * Domain event carrying the parameters of one generated productivity report: the date range, a
 * single receiver user, the origin, and the two alert switches with their thresholds. It also
 * holds the ids of the productivity alerts tied to that report.
 */
using System;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Productivity.DomainEvents
{
    public class ProductivityReportGenerated : IDomainEvent
    {
        /// <summary>
        /// Values are assigned exactly as passed; no range or ordering check is made here.
        /// </summary>
        public ProductivityReportGenerated(DateTime from, DateTime to, int userReceiverId, Origin origin,
            bool productivityAlertEnabled, int productivityAlertThreshold, bool unProductiveAlertEnabled,
            int unProductiveAlertThreshold, Guid[] userProductivityAlertsIds)
        {
            From = from;
            To = to;
            UserReceiverId = userReceiverId;
            Origin = origin;
            UnProductiveAlertEnabled = unProductiveAlertEnabled;
            ProductivityAlertEnabled = productivityAlertEnabled;
            ProductivityAlertThreshold = productivityAlertThreshold;
            UnProductiveAlertThreshold = unProductiveAlertThreshold;
            UserProductivityAlertsIds = userProductivityAlertsIds;
        }

        public DateTime From { get; }

        public Origin Origin { get; }

        public bool ProductivityAlertEnabled { get; }

        public int ProductivityAlertThreshold { get; }

        public DateTime To { get; }

        public bool UnProductiveAlertEnabled { get; }

        public int UnProductiveAlertThreshold { get; }

        /// <summary>
        /// Unlike the other properties this one has a public setter, so the alert id array can be
        /// replaced after construction. The array is stored by reference, not copied.
        /// </summary>
        public Guid[] UserProductivityAlertsIds { get; set; }

        public int UserReceiverId { get; }
    }
}
