/*
 * Kinds of ticket history events, numbered 0 to 36 in declaration order with no explicit values;
 * System is imported for the Obsolete attribute. Adding a member anywhere but the end renumbers
 * every member after it.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public enum TicketEventType
    {
        Created,
        StatusChanged,
        RelatedDeviceChanged,
        AssigneeChanged,
        CategoryChanged,
        PriorityChanged,
        WorkingTimeChanged,
        CommentAdded,
        SubjectChanged,
        RequesterChanged,
        AutomationRun,
        AutomationActionFailed,
        MergedWithAnother,
        MergedWithThis,
        Migrated,
        TicketDeleted,
        TicketLinkChanged,
        WatcherAdded,
        WatcherRemoved,
        VncSessionStarted,
        /// <summary>
        /// Holds value 20; taking it out would move every later member down by one, for example
        /// TicketAccepted from 21 to 20. The attribute only flags code that still uses the member.
        /// </summary>
        [Obsolete]
        TicketEmailNotificationSent,
        TicketAccepted,
        TicketRejected,
        TicketDecisionWithdrawn,
        ApproverDecisionTaken,
        ApproverDecisionWithdrawn,
        TicketApprovalPathAdded,
        TicketApprovalPathDeleted,
        ChangedApprovalType,
        TicketApproverAdded,
        TicketApproverRemoved,
        TicketApproverChanged,
        TicketApproverOrderChanged,
        DescriptionChanged,
        CustomFieldValueChanged,
        TicketAssetAdded,
        TicketAssetDeleted
    }
}
