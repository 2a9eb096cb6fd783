/*
 * Domain event requesting productivity reports for several receivers over one date range, sharing
 * one origin and one set of alert switches and thresholds. It mirrors ProductivityReportGenerated,
 * except that it holds an array of receiver ids and no alert ids, and every property is read-only.
 */
using System;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Productivity.DomainEvents
{
    public class ProductivityReportsNeeded : IDomainEvent
    {
        public ProductivityReportsNeeded(DateTime from, DateTime to, int[] userReceiverIds, Origin origin,
            bool productivityAlertEnabled, int productivityAlertThreshold, bool unProductiveAlertEnabled,
            int unProductiveAlertThreshold)
        {
            From = from;
            To = to;
            UserReceiverIds = userReceiverIds;
            Origin = origin;
            UnProductiveAlertEnabled = unProductiveAlertEnabled;
            ProductivityAlertEnabled = productivityAlertEnabled;
            ProductivityAlertThreshold = productivityAlertThreshold;
            UnProductiveAlertThreshold = unProductiveAlertThreshold;
        }

        public DateTime From { get; }

        public Origin Origin { get; }

        public bool ProductivityAlertEnabled { get; }

        public int ProductivityAlertThreshold { get; }

        public DateTime To { get; }

        public bool UnProductiveAlertEnabled { get; }

        public int UnProductiveAlertThreshold { get; }

        /// <summary>
        /// The array is kept by reference, so later changes to the caller's array show through this
        /// property.
        /// </summary>
        public int[] UserReceiverIds { get; }
    }
}
